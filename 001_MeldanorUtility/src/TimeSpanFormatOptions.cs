namespace Meldanor.Utility
{
    /// <summary>Whether a formatted <see cref="System.TimeSpan"/> reads as past ("… ago"), future ("In … time") or neither.</summary>
    public enum Tense
    {
        Past,
        Future,
        None
    }

    /// <summary>What <see cref="TimeSpanFormatter"/> does with a negative value.</summary>
    public enum NegativeTimeSpanHandling
    {
        ReverseTense,
        EmptyString,
        UseAbsoluteValue,
        Throw
    }

    /// <summary>Which culture <see cref="TimeSpanFormatProvider"/> formats the numbers with.</summary>
    public enum CultureInfoMode
    {
        CurrentCulture,
        InvariantCulture,
        UseParameter
    }
}
