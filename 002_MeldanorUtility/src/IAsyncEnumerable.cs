using System;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
	/// <summary>
	/// Represents a source of asynchronously generated values that can be enumerated.
	/// </summary>
	public interface IAsyncEnumerable2<T>
	{
		/// <summary>Gets an enumerator over the asynchronously generated values.</summary>
		/// <remarks>This produces an asynchronous enumerator that can be used to enumerate the asynchronously generated values.</remarks>
		/// <returns>Returns an asynchronous enumerator that can be used to enumerate asynchronously generated values.</returns>
		IAsyncEnumerator2<T> GetAsyncEnumerator();
	}
	
	/// <summary>
	/// Represents an enumerator over asynchronously generated values.
	/// </summary>
	public interface IAsyncEnumerator2<T> : IDisposable
	{
		/// <summary>Advances the enumerator to the next async generated value available from the source.</summary>
		/// <remarks>
		/// <para>When the enumerator is initialized (by using the <see cref="IAsyncEnumerable2{T}.GetAsyncEnumerator"/> method), this method must be invoked before accessing <see cref="Current"/>.</para>
		/// <para>This operation might produce a task that will block until a value is available.</para>
		/// </remarks>
		/// <returns>Returns a task the returns <c>true</c> if the enumerator successfully advanced to a next value or <c>false</c> if the underlying source is completed.</returns>
		ValueTask<bool> MoveNextAsync(CancellationToken cancellationToken = default);
		/// <summary>Gets the last async generated value accessed by the <see cref="MoveNextAsync"/> method.</summary>
		/// <remarks>This property must be invoked after the <see cref="MoveNextAsync"/> method has been invoked.</remarks>
		/// <returns>The last async value accessed by the <see cref="MoveNextAsync"/> method.</returns>
		T Current { get; }
		/// <summary>Places the enumerator back before the first async generated value available from the source.</summary>
		void Reset();
	}
}
