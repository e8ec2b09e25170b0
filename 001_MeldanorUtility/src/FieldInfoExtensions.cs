using System;
using System.Reflection;
using Meldanor.Utility.Reflection;

namespace Meldanor.Utility
{
    public static class FieldInfoExtensions
    {
        /// <summary>Creates a fast getter of the instance field described by <paramref name="fieldInfo"/>.</summary>
        public static Func<TObj, TField> CreateFieldGetter<TObj, TField>(this FieldInfo fieldInfo)
        {
            if (fieldInfo is null) throw new ArgumentNullException(nameof(fieldInfo));

            return ReflectionIL.CreateDynamicInstanceFieldGetter<TObj, TField>(fieldInfo);
        }

        /// <summary>Creates a getter of the first field of <typeparamref name="TObj"/> found under one of <paramref name="fieldNames"/>, tried in order. Returns <see langword="null"/> when none is found.</summary>
        public static Func<TObj, TField>? CreateFieldGetter<TObj, TField>(string[] fieldNames, BindingFlags bindingFlags)
        {
            if (fieldNames is null) throw new ArgumentNullException(nameof(fieldNames));

            foreach (string fieldName in fieldNames)
            {
                FieldInfo? fieldInfo = typeof(TObj).GetField(fieldName, bindingFlags);
                if (fieldInfo != null) return fieldInfo.CreateFieldGetter<TObj, TField>();
            }

            return null;
        }
    }
}
