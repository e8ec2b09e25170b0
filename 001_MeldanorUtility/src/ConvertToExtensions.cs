using System.Linq;

namespace Meldanor.Utility;

public static class ConvertToExtensions
{
    /// <summary>
    /// Gets a value indicating whether object <paramref name="x"/> and object <paramref name="y"/> are considered the same
    /// based on <see cref="IAm.Identity"/>.
    /// </summary>
    /// <returns><see langword="true" /> if considered the same.</returns>
    /// <exception cref="InvalidOperationException"><paramref name="x"/>.<see cref="IAm.Identity"/> or <paramref name="y"/>.<see cref="IAm.Identity"/> is <see langword="null" /></exception>
    public static bool Is<TX, TY>(this TX x, TY y)
        where TX : IAm
        where TY : IAm
    {
        if (x == null)
            return y == null;
        if (y == null)
            return false;

        var xid = x.Identity;
        if (xid == null)
            throw new InvalidOperationException($"{nameof(x)}.{nameof(IAm.Identity)} is null. {nameof(IAm)} requires {nameof(IAm.Identity)} to be non-null.");
        var yid = y.Identity;
        if (yid == null)
            throw new InvalidOperationException($"{nameof(y)}.{nameof(IAm.Identity)} is null. {nameof(IAm)} requires {nameof(IAm.Identity)} to be non-null.");

        return xid == yid;
    }

    /// <summary>
    /// Gets a value indicating whether object <paramref name="tx"/> and object <paramref name="ty"/> are considered the same
    /// based on <see cref="IAm{TIdentity}.Identity"/>.
    /// </summary>
    /// <returns><see langword="true" /> if considered the same.</returns>
    /// <exception cref="InvalidOperationException"><paramref name="tx"/>.<see cref="IAm{TIdentity}.Identity"/> or <paramref name="ty"/>.<see cref="IAm{TIdentity}.Identity"/> is <see langword="null" /></exception>
    public static bool Is<TIdentity>(this IAm<TIdentity>? tx, IAm<TIdentity>? ty)
        where TIdentity : class
    {
        if (tx == null)
            return ty == null;
        if (ty == null)
            return false;

        var xid = tx.Identity;
        if (xid == null)
            throw new InvalidOperationException($"{nameof(tx)}.{nameof(IAm.Identity)} is null. {nameof(IAm)} requires {nameof(IAm.Identity)} to be non-null.");
        var yid = ty.Identity;
        if (yid == null)
            throw new InvalidOperationException($"{nameof(ty)}.{nameof(IAm.Identity)} is null. {nameof(IAm)} requires {nameof(IAm.Identity)} to be non-null.");

        return xid == yid;
    }

    /// <summary>
    /// Converts object <paramref name="from" /> to TOut using <see cref="ITryConvertTo{TTo}"/>
    /// interface from object <paramref name="from" />.
    /// </summary>
    /// <typeparam name="TTo">The type of the target.</typeparam>
    /// <typeparam name="TOut">The type of the out value.</typeparam>
    /// <param name="from">From object.</param>
    /// <param name="value">The result value.</param>
    /// <returns>True if the conversion succeeded.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="from" /> is null.
    /// </exception>
    public static bool TryConvert<TTo, TOut>(this ITryConvertTo<TTo> from, out TOut value)
        where TTo : TOut
    {
        if (from == null)
            throw new ArgumentNullException(nameof(from));
        
        value = from.TryConvert(out bool success);
        return success;
    }

    /// <summary>
    /// Converts object TFrom to TOut using <see cref="ITryConverter{TFrom,TTo}"/> interface
    /// from <paramref name="converter" />.
    /// </summary>
    /// <typeparam name="TFrom">From type.</typeparam>
    /// <typeparam name="TTo">To type.</typeparam>
    /// <typeparam name="TOut">The type of the out value.</typeparam>
    /// <param name="converter">The converter.</param>
    /// <param name="from">From object.</param>
    /// <param name="value">The result value.</param>
    /// <returns>True if the conversion succeeded.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="converter" /> is null.
    /// </exception>
    public static bool TryConvert<TFrom, TTo, TOut>(this ITryConverter<TFrom, TTo> converter, TFrom from, out TOut value)
        where TTo : TOut
    {
        if (converter == null)
            throw new ArgumentNullException(nameof(converter));

        value = converter.TryConvert(from, out bool success);
        return success;
    }
}
