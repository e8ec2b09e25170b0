using System;
using System.Reflection;

namespace Meldanor.Utility.Reflection
{
    public static class MethodInfoExtensions
    {
        /// <summary>The types of the parameters of <paramref name="methodInfo"/>, in order.</summary>
        public static Type[] GetParameterTypes(this MethodInfo methodInfo)
        {
            if (methodInfo is null) throw new ArgumentNullException(nameof(methodInfo));
            return Array.ConvertAll(methodInfo.GetParameters(), p => p.ParameterType);
        }
    }
}
