/*
 * Looks up fields, properties and methods by name through reflection, and wraps MethodInfo.Invoke
 * and FieldInfo.GetValue with checks on what comes back. There are two lookup families. The Get*
 * and TryGet* methods search non-public members only, while the Require* methods search both
 * public and non-public ones. Where the caller supplies a field, property or return type, both
 * families check it, and both throw InvalidOperationException on a miss; TryGetStaticFieldInfo
 * returns false instead. GetName and GetOwnerType turn marker types into a member name and an
 * owner type, honouring alias attributes, and the Assert* helpers check MethodInfo.Invoke results.
 * The public lookups that take a Type reject a null type or name before reaching reflection, and
 * the class keeps no state between calls.
 */
#nullable enable

using System;
using System.Reflection;

namespace Meldanor.Utility.Reflection
{
    // The most general reflection helper.
    public static class Reflect
    {
        /// <summary>
        /// Forwards typeof(T) to the shared non-public lookup with BindingFlags.Static; calling it
        /// with no paramTypes passes an empty array, which selects a parameterless overload.
        /// </summary>
        public static MethodInfo GetStaticMethod<T>(string name, params Type[] paramTypes)
        {
            return GetNonPublicMethod(typeof(T), name, BindingFlags.Static, paramTypes);
        }

        /// <summary>
        /// Same static lookup as the generic overload, but for a Type known only at run time; both
        /// arguments are checked first, so a null surfaces as ArgumentNullException naming the
        /// argument rather than from inside reflection.
        /// </summary>
        public static MethodInfo GetStaticMethod(Type type, string name, params Type[] paramTypes)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            return GetNonPublicMethod(type, name, BindingFlags.Static, paramTypes);
        }

        /// <summary>
        /// Instance counterpart of GetStaticMethod&lt;T&gt;: the target type comes from T and the
        /// search covers non-public instance methods only.
        /// </summary>
        public static MethodInfo GetInstanceMethod<T>(string name, params Type[] paramTypes)
        {
            return GetNonPublicMethod(typeof(T), name, BindingFlags.Instance, paramTypes);
        }

        /// <summary>
        /// Run-time Type version of GetInstanceMethod&lt;T&gt;, with the same argument checks as
        /// GetStaticMethod(Type, ...).
        /// </summary>
        public static MethodInfo GetInstanceMethod(Type type, string name, params Type[] paramTypes)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            return GetNonPublicMethod(type, name, BindingFlags.Instance, paramTypes);
        }

        /// <summary>
        /// Shared by the four Get*Method entry points: bindingAttr carries only Static or Instance
        /// and NonPublic is always added, so a public method with a matching name and signature is
        /// not found and leads to InvalidOperationException. paramTypes picks the overload, and the
        /// miss message names the binding kind and the assembly-qualified type so the failing
        /// search can be told apart.
        /// </summary>
        private static MethodInfo GetNonPublicMethod(
            Type type,
            string name,
            BindingFlags bindingAttr,
            Type[] paramTypes)
        {
            MethodInfo? methodInfo = type.GetMethod(
                name,
                BindingFlags.NonPublic | bindingAttr,
                binder: null,
                types: paramTypes,
                modifiers: null);
            if (methodInfo == null)
            {
                throw new InvalidOperationException(
                    $"Couldn't find {bindingAttr} method {name} in type {type.AssemblyQualifiedName}.");
            }
            return methodInfo;
        }

        /// <summary>
        /// Resolves T and defers to the Type overload, so it gets that overload's null checks.
        /// </summary>
        public static MethodInfo GetInstancePropertyGetter<T>(string name, Type propertyType)
        {
            return GetInstancePropertyGetter(typeof(T), name, propertyType);
        }

        /// <summary>
        /// Finds the non-public instance property through GetInstancePropertyInfo, then asks for
        /// its get accessor with nonPublic true. A property that exists but has no getter passes
        /// the first step and fails at the second, with a message about the getter rather than the
        /// property.
        /// </summary>
        public static MethodInfo GetInstancePropertyGetter(Type type, string name, Type propertyType)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            PropertyInfo propertyInfo = GetInstancePropertyInfo(type, name, propertyType);
            MethodInfo? getter = propertyInfo.GetGetMethod(nonPublic: true);
            if (getter == null)
            {
                throw new InvalidOperationException(
                    $"Couldn't find getter for property {name} in type {type.AssemblyQualifiedName}.");
            }
            return getter;
        }

        public static MethodInfo GetInstancePropertySetter<T>(string name, Type propertyType)
        {
            return GetInstancePropertySetter(typeof(T), name, propertyType);
        }

        /// <summary>
        /// Mirror of the getter lookup: a property without a set accessor passes the property
        /// search and fails here with the setter message.
        /// </summary>
        public static MethodInfo GetInstancePropertySetter(Type type, string name, Type propertyType)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            PropertyInfo propertyInfo = GetInstancePropertyInfo(type, name, propertyType);
            MethodInfo? setter = propertyInfo.GetSetMethod(nonPublic: true);
            if (setter == null)
            {
                throw new InvalidOperationException(
                    $"Couldn't find setter for property {name} in type {type.AssemblyQualifiedName}.");
            }
            return setter;
        }

        /// <summary>
        /// Matches by name, by property type through GetProperty's returnType filter, and by an
        /// empty index list, so indexers are skipped. Only non-public instance properties are
        /// searched: a private int Count is found for propertyType typeof(int), but a public Count
        /// is not.
        /// </summary>
        private static PropertyInfo GetInstancePropertyInfo(Type type, string name, Type propertyType)
        {
            PropertyInfo? propertyInfo = type.GetProperty(
                name,
                BindingFlags.Instance | BindingFlags.NonPublic,
                binder: null,
                returnType: propertyType,
                types: Type.EmptyTypes,
                modifiers: null);
            if (propertyInfo == null)
            {
                throw new InvalidOperationException(
                    $"Couldn't find property {name} in type {type.AssemblyQualifiedName}.");
            }
            return propertyInfo;
        }

        /// <summary>
        /// Non-throwing lookup of a non-public static field. On a miss it returns false and leaves
        /// fieldInfo null despite the non-nullable signature, so callers must test the result
        /// first. Unlike the other field lookups, it takes no expected field type and checks none.
        /// </summary>
        public static bool TryGetStaticFieldInfo(Type type, string name, out FieldInfo fieldInfo)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            FieldInfo? fi = type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
            if (fi == null)
            {
                fieldInfo = default!;
                return false;
            }
            fieldInfo = fi;
            return true;
        }

        public static FieldInfo GetInstanceFieldInfo<T>(string name, Type fieldType)
        {
            return GetInstanceFieldInfo(typeof(T), name, fieldType);
        }

        /// <summary>
        /// Looks up a non-public instance field and then checks its declared type. fieldType gets
        /// its own null check because IsAssignableFrom is called on it.
        /// </summary>
        public static FieldInfo GetInstanceFieldInfo(Type type, string name, Type fieldType)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (fieldType == null)
            {
                throw new ArgumentNullException(nameof(fieldType));
            }
            FieldInfo? fieldInfo = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo == null)
            {
                throw new InvalidOperationException($"Couldn't find field {name} in type {type.AssemblyQualifiedName}.");
            }
            // The check runs one way: fieldType must be the field's type or a base type or
            // interface of it. A string field passes for fieldType typeof(object), but an object
            // field fails for fieldType typeof(string).
            if (!fieldType.IsAssignableFrom(fieldInfo.FieldType))
            {
                throw new InvalidOperationException(
                    $"Expected reflected FieldInfo for {type.FullName}::{name} to have field type {fieldType.FullName} but the FieldInfo has field type {fieldInfo.FieldType.FullName}.");
            }
            return fieldInfo;
        }

        /// <summary>
        /// MethodInfo.Invoke returns null for a void method, so any non-null result is taken to
        /// mean the method is not void. Only the returned value is inspected, so a non-void method
        /// that returns null passes as well.
        /// </summary>
        public static void InvokeVoid(this MethodInfo methodInfo, object? @this, params object?[] args)
        {
            if (methodInfo == null)
            {
                throw new ArgumentNullException(nameof(methodInfo));
            }
            object? returnValue = methodInfo.Invoke(@this, args);
            if (returnValue != null)
            {
                throw new InvalidOperationException(
                    $"Expected {methodInfo.DeclaringType!.FullName}.{methodInfo.Name} to be void and for MethodInfo.Invoke return a null reference, but encountered {returnValue.GetType().AssemblyQualifiedName} instead.");
            }
        }

        /// <summary>
        /// The type test runs first and null never matches an is pattern, so null falls through to
        /// its own message. For a value-type TReturn the pattern unboxes without converting: a
        /// boxed int 5 with TReturn int returns 5, while a boxed long 5 with TReturn int throws the
        /// mismatch message.
        /// </summary>
        public static TReturn InvokeDisallowNull<TReturn>(this MethodInfo methodInfo, object? @this, params object?[] args)
        {
            if (methodInfo == null)
            {
                throw new ArgumentNullException(nameof(methodInfo));
            }
            object? returnValue = methodInfo.Invoke(@this, args);
            if (returnValue is TReturn casted)
            {
                return casted;
            }
            if (returnValue == null)
            {
                throw new InvalidOperationException(
                    $"Expected {methodInfo.DeclaringType!.FullName}.{methodInfo.Name} to return a {typeof(TReturn).AssemblyQualifiedName} value, but encountered a null reference instead.");
            }
            throw new InvalidOperationException(
                $"Expected {methodInfo.DeclaringType!.FullName}.{methodInfo.Name} to return a {typeof(TReturn).AssemblyQualifiedName} value, but encountered a {returnValue.GetType().AssemblyQualifiedName} reference instead.");
        }

        public static TReturn? InvokeAllowNull<TReturn>(this MethodInfo methodInfo, object? @this, params object?[] args)
            where TReturn : class
        {
            if (methodInfo == null)
            {
                throw new ArgumentNullException(nameof(methodInfo));
            }
            if (@this == null && !methodInfo.IsStatic)
            {
                throw new ArgumentNullException(nameof(@this));
            }
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }
            object? returnValue = methodInfo.Invoke(@this, args);
            if (returnValue is TReturn castedNotNull)
            {
                return castedNotNull;
            }
            // Reached only when the type test failed, so a null result returns null here, and only
            // a non-null value of another type goes on to throw.
            if (returnValue == null)
            {
                return default;
            }
            throw new InvalidOperationException(
                $"Expected {methodInfo.DeclaringType!.FullName}.{methodInfo.Name} to return a {typeof(TReturn).AssemblyQualifiedName} value, but encountered a {returnValue.GetType().AssemblyQualifiedName} reference instead.");
        }

        /// <summary>
        /// Reads a field and requires a non-null value of type T. A null target is rejected before
        /// GetValue, so this serves instance fields only. As in InvokeDisallowNull, the type test
        /// precedes the null test, so each failure gets its own message.
        /// </summary>
        public static T GetValueDisallowNull<T>(this FieldInfo fieldInfo, object? @this)
        {
            if (fieldInfo == null)
            {
                throw new ArgumentNullException(nameof(fieldInfo));
            }
            if (@this == null)
            {
                throw new ArgumentNullException(nameof(@this));
            }
            object? value = fieldInfo.GetValue(@this);
            if (value is T casted)
            {
                return casted;
            }
            if (value == null)
            {
                throw new InvalidOperationException(
                    $"Expected {fieldInfo.DeclaringType!.FullName}.{fieldInfo.Name} to hold a {typeof(T).AssemblyQualifiedName} value, but encountered a null reference instead.");
            }
            throw new InvalidOperationException(
                $"Expected {fieldInfo.DeclaringType!.FullName}.{fieldInfo.Name} to hold a {typeof(T).AssemblyQualifiedName} value, but encountered a {value.GetType().AssemblyQualifiedName} reference instead.");
        }

        /// <summary>
        /// Class-constrained variant that returns null for a null field value; the target must
        /// still be non-null, and a non-null value of another type throws.
        /// </summary>
        public static T? GetValueAllowNull<T>(this FieldInfo fieldInfo, object? @this) where T : class
        {
            if (fieldInfo == null)
            {
                throw new ArgumentNullException(nameof(fieldInfo));
            }
            if (@this == null)
            {
                throw new ArgumentNullException(nameof(@this));
            }
            object? value = fieldInfo.GetValue(@this);
            if (value is T casted)
            {
                return casted;
            }
            if (value == null)
            {
                return default;
            }
            throw new InvalidOperationException(
                $"Expected {fieldInfo.DeclaringType!.FullName}.{fieldInfo.Name} to hold a {typeof(T).AssemblyQualifiedName} value, but encountered a {value.GetType().AssemblyQualifiedName} reference instead.");
        }

        /// <summary>
        /// Uses the default prefix "_", so a marker type named _Reset yields "Reset".
        /// </summary>
        public static string GetName<TName>()
        {
            return GetName(typeof(TName), "_");
        }

        /// <summary>
        /// Derives a member name from a marker type's simple Type.Name, which leaves out the
        /// namespace and any enclosing type. An alias attribute on the type wins outright and its
        /// MemberName is returned untrimmed. Otherwise the prefix is removed only when the name
        /// starts with it ordinally and is longer than it. With prefix "_", "_Reset" gives "Reset",
        /// "Reset" stays "Reset", and a type named just "_" keeps its name rather than being
        /// trimmed to nothing.
        /// </summary>
        public static string GetName(Type nameType, string trimExpectedPrefix = "_")
        {
            if (nameType == null)
            {
                throw new ArgumentNullException(nameof(nameType));
            }
            if (trimExpectedPrefix == null)
            {
                throw new ArgumentNullException(nameof(trimExpectedPrefix));
            }
            if (nameType.GetCustomAttribute<ReflectMemberAliasAttribute>() is { } nameAlias)
            {
                // Custom member name alias.
                return nameAlias.MemberName;
            }
            string originalName = nameType.Name;
            if (originalName.StartsWith(trimExpectedPrefix, StringComparison.Ordinal)
                && originalName.Length > trimExpectedPrefix.Length)
            {
                // Standard trimming.
                return originalName.Substring(trimExpectedPrefix.Length);
            }
            // No trimming.
            return originalName;
        }

        /// <summary>
        /// Unlike GetInstanceFieldInfo, this searches public and non-public instance fields; the
        /// type rule is the same one-way IsAssignableFrom check.
        /// </summary>
        public static FieldInfo RequireInstanceFieldInfo(Type owner, string name, Type fieldType)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (fieldType == null)
            {
                throw new ArgumentNullException(nameof(fieldType));
            }
            return RequireFieldInfo(owner, name, fieldType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Static counterpart of RequireInstanceFieldInfo, searching public and non-public static
        /// fields.
        /// </summary>
        public static FieldInfo RequireStaticFieldInfo(Type owner, string name, Type fieldType)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (fieldType == null)
            {
                throw new ArgumentNullException(nameof(fieldType));
            }
            return RequireFieldInfo(owner, name, fieldType, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Shared by both Require*FieldInfo methods. bf goes into the miss message, where it
        /// formats as, for example, "Instance, Public, NonPublic", so the search scope that failed
        /// is visible.
        /// </summary>
        private static FieldInfo RequireFieldInfo(Type owner, string name, Type fieldType, BindingFlags bf)
        {
            FieldInfo? fieldInfo = owner.GetField(name, bf);
            if (fieldInfo == null)
            {
                throw new InvalidOperationException(
                    $"Could not reflect FieldInfo for {owner.FullName}::{name} with BindingFlags == {bf}.");
            }
            if (!fieldType.IsAssignableFrom(fieldInfo.FieldType))
            {
                throw new InvalidOperationException(
                    $"Expected reflected FieldInfo for {owner.FullName}::{name} to have field type {fieldType.FullName} but the FieldInfo has field type {fieldInfo.FieldType.FullName}.");
            }
            return fieldInfo;
        }

        /// <summary>
        /// Searches public and non-public instance properties with the given property type and no
        /// index parameters, and returns the PropertyInfo itself, leaving the choice of accessor to
        /// the caller.
        /// </summary>
        public static PropertyInfo RequireInstancePropertyInfo(Type owner, string name, Type returnType)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (returnType == null)
            {
                throw new ArgumentNullException(nameof(returnType));
            }
            return RequirePropertyInfo(owner, name, returnType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public static PropertyInfo RequireStaticPropertyInfo(Type owner, string name, Type returnType)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (returnType == null)
            {
                throw new ArgumentNullException(nameof(returnType));
            }
            return RequirePropertyInfo(owner, name, returnType, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// The property type is matched through GetProperty's returnType filter, not through the
        /// IsAssignableFrom check that the field and method lookups use.
        /// </summary>
        private static PropertyInfo RequirePropertyInfo(Type owner, string name, Type returnType, BindingFlags bf)
        {
            PropertyInfo? propInfo = owner.GetProperty(
                name,
                bf,
                binder: null,
                returnType: returnType,
                types: Type.EmptyTypes,
                modifiers: null);
            if (propInfo == null)
            {
                throw new InvalidOperationException(
                    $"Could not reflect PropertyInfo for {owner.FullName}::{name} with property type {returnType.FullName} using BindingFlags == {bf}.");
            }
            return propInfo;
        }

        /// <summary>
        /// Resolves an instance method that returns a value: parameterTypes pick the overload, and
        /// returnType is checked against the method found.
        /// </summary>
        public static MethodInfo RequireInstanceMethodInfo(Type owner, string name, Type returnType, params Type[] parameterTypes)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (returnType == null)
            {
                throw new ArgumentNullException(nameof(returnType));
            }
            return RequireFuncMethodInfo(owner, name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, returnType, parameterTypes);
        }

        /// <summary>
        /// Void counterpart of RequireInstanceMethodInfo; it takes no return type because
        /// RequireVoidMethodInfo insists on typeof(void).
        /// </summary>
        public static MethodInfo RequireVoidInstanceMethodInfo(Type owner, string name, params Type[] parameterTypes)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            return RequireVoidMethodInfo(owner, name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, parameterTypes);
        }

        /// <summary>
        /// Static counterpart of RequireInstanceMethodInfo, with the same null checks and public
        /// plus non-public search.
        /// </summary>
        public static MethodInfo RequireStaticMethodInfo(Type owner, string name, Type returnType, params Type[] parameterTypes)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (returnType == null)
            {
                throw new ArgumentNullException(nameof(returnType));
            }
            return RequireFuncMethodInfo(owner, name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, returnType, parameterTypes);
        }

        /// <summary>
        /// Static counterpart of RequireVoidInstanceMethodInfo.
        /// </summary>
        public static MethodInfo RequireVoidStaticMethodInfo(Type owner, string name, params Type[] parameterTypes)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            return RequireVoidMethodInfo(owner, name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, parameterTypes);
        }

        /// <summary>
        /// Finds the method by name and parameter types first, then checks the return type in the
        /// same one-way sense as fields: returnType typeof(object) accepts a method returning
        /// string, but returnType typeof(string) rejects one returning object. Unlike the field and
        /// property misses, this miss message leaves out the binding flags.
        /// </summary>
        private static MethodInfo RequireFuncMethodInfo(Type owner, string name, BindingFlags bf, Type returnType, Type[] parameterTypes)
        {
            var methodInfo = owner.GetMethod(
                name,
                bf,
                binder: null,
                types: parameterTypes,
                modifiers: null);
            if (methodInfo == null)
            {
                throw new InvalidOperationException("Could not reflect MethodInfo for " + owner.FullName + "::" + name);
            }
            if (!returnType.IsAssignableFrom(methodInfo.ReturnType))
            {
                throw new InvalidOperationException(
                    $"Expected reflected MethodInfo for {owner.FullName}::{name} to have return type {returnType.FullName} but the MethodInfo has return type {methodInfo.ReturnType.FullName}.");
            }
            return methodInfo;
        }

        /// <summary>
        /// The method found must return exactly typeof(void). A method with the right name and
        /// parameters that returns any value is rejected, and the message shows its actual return
        /// type.
        /// </summary>
        private static MethodInfo RequireVoidMethodInfo(Type owner, string name, BindingFlags bf, Type[] parameterTypes)
        {
            var methodInfo = owner.GetMethod(
                name,
                bf,
                binder: null,
                types: parameterTypes,
                modifiers: null);
            if (methodInfo == null)
            {
                throw new InvalidOperationException("Could not reflect MethodInfo for " + owner.FullName + "::" + name);
            }
            if (methodInfo.ReturnType == null
                || methodInfo.ReturnType != typeof(void))
            {
                throw new InvalidOperationException(
                    $"Expected reflected MethodInfo for {owner.FullName}::{name} to have void return type but the MethodInfo has return type {methodInfo.ReturnType.FullName}.");
            }
            return methodInfo;
        }

        /// <summary>
        /// Maps a marker owner type to the type that declares the members. If the type carries the
        /// alias attribute, the attribute's GetTargetType result is used; otherwise the type itself
        /// is returned.
        /// </summary>
        public static Type GetOwnerType(Type ownerType)
        {
            if (ownerType == null)
            {
                throw new ArgumentNullException(nameof(ownerType));
            }
            if (ownerType.GetCustomAttribute<ReflectTypeAliasAttribute>() is { } ownerAlias)
            {
                // Custom owner type alias.
                return ownerAlias.GetTargetType();
            }
            return ownerType;
        }

        /// <summary>
        /// Checks a MethodInfo.Invoke result in two stages. A method whose declared return type is
        /// not void is a caller error and raises ArgumentException; a void method that yielded a
        /// non-null value raises InvalidOperationException.
        /// </summary>
        public static void AssertVoid(MethodInfo methodInfo, object? returnValue)
        {
            if (methodInfo == null)
            {
                throw new ArgumentNullException(nameof(methodInfo));
            }
            if (methodInfo.ReturnType != typeof(void))
            {
                throw new ArgumentException($"The specified method ({methodInfo.DeclaringType!.FullName}.{methodInfo.Name}) does not have a `void` return type.", nameof(methodInfo));
            }
            if (returnValue != null)
            {
                throw new InvalidOperationException(
                    $"Expected {methodInfo.DeclaringType!.FullName}.{methodInfo.Name} to return null (representing a void result), but encountered {returnValue.GetType().FullName} instead.");
            }
        }

        /// <summary>
        /// Accepts null as a valid result and returns default, which is null for a reference type
        /// and zero-like for a value type; for example, TReturn int with a null value gives 0. Any
        /// non-null value that fails the is test throws, with FullName in the message rather than
        /// the assembly-qualified name.
        /// </summary>
        internal static TReturn? AssertResultOrNull<TReturn>(MemberInfo memberInfo, object? value)
        {
            if (memberInfo == null)
            {
                throw new ArgumentNullException(nameof(memberInfo));
            }
            if (value is TReturn returnValue)
            {
                return returnValue;
            }
            if (value == null)
            {
                return default;
            }
            throw new InvalidOperationException(
                $"Expected {memberInfo.DeclaringType!.FullName}.{memberInfo.Name} to return {typeof(TReturn).FullName}, but encountered {value.GetType().FullName} instead.");
        }

        /// <summary>
        /// Strict counterpart of AssertResultOrNull: null is tested before the type, so a null
        /// value raises the null-specific message, and a non-null value of another type raises the
        /// mismatch message.
        /// </summary>
        internal static TReturn AssertNonNullResult<TReturn>(MemberInfo memberInfo, object? value)
        {
            if (memberInfo == null)
            {
                throw new ArgumentNullException(nameof(memberInfo));
            }
            if (value == null)
            {
                throw new InvalidOperationException(
                    $"Expected {memberInfo.DeclaringType!.FullName}.{memberInfo.Name} to return {typeof(TReturn).FullName}, but it returned a null reference instead.");
            }
            if (value is TReturn returnValue)
            {
                return returnValue;
            }
            throw new InvalidOperationException(
                $"Expected {memberInfo.DeclaringType!.FullName}.{memberInfo.Name} to return {typeof(TReturn).FullName}, but encountered {value.GetType().FullName} instead.");
        }
    }
}
