using System;

namespace Meldanor.Utility
{
    /// <summary>Marks a method that returns the instance it was called on.</summary>
    [AttributeUsage(AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public sealed class ReturnsThisAttribute : Attribute
    {
    }

    /// <summary>Marks a method that returns a newly created object.</summary>
    [AttributeUsage(AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public sealed class ReturnsNewAttribute : Attribute
    {
    }

    /// <summary>Marks a method that returns the argument of the named parameter.</summary>
    [AttributeUsage(AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public sealed class ReturnsParameterAttribute : Attribute
    {
        public ReturnsParameterAttribute(string parameterName)
        {
            this.ParameterName = parameterName;
        }

        public string ParameterName { get; }
    }

    /// <summary>Marks a method that makes no heap allocations.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class DoesNotAllocateAttribute : Attribute
    {
    }

    /// <summary>Marks a method that throws no exceptions.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class DoesNotThrowAttribute : Attribute
    {
    }
}
