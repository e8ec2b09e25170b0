using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Meldanor.Utility.Reflection;
using System.Reflection;
using System.Reflection.Emit;

namespace Meldanor.Utility.Reflection
{
    /// <summary>
    ///   Provides easy access to / acceleration of reflection member access for a property on a specific object instance.
    /// </summary>
    /// <typeparam name="TOwner">
    ///   The type that contains the property.
    /// </typeparam> 
    /// <typeparam name="TName">
    ///   A struct type whose name is the name of the property.  
    ///   <para>This type's name can also use a member alias (<see cref="ReflectMemberAliasAttribute"/>) to point to any other name.</para>
    /// </typeparam>
    /// <typeparam name="TProperty">
    ///   The type of the property's value.
    /// </typeparam>
    public static class ReflectedProperty<TOwner, TName, TProperty>
        where TName : struct
    {
        private static readonly PropertyInfo _propertyInfo = Reflect.RequireInstancePropertyInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TProperty));

        private static readonly MethodInfo _getter = _propertyInfo.GetGetMethod(true);
        private static readonly MethodInfo _setter = _propertyInfo.GetSetMethod(true);

        private static readonly Func<TOwner, TProperty> _dynamicGetMethod = _getter != null ? ReflectionIL.CreateDynamicInstancePropertyGetter<TOwner, TProperty>(_getter) : null;
        private static readonly Action<TOwner, TProperty> _dynamicSetMethod = _setter != null ? ReflectionIL.CreateDynamicInstancePropertySetter<TOwner, TProperty>(_setter) : null;


        /// <summary>
        ///   The name of <typeparamref name="TOwner"/>
        /// </summary>
        public static string TypeName { get; } = Reflect.GetName(typeof(TOwner), "_");

        /// <summary>
        ///   The name for this property, as provided by Reflect.GetName(typeof(<typeparamref name="TName"/>))
        /// </summary>
        public static string Name { get; } = Reflect.GetName(typeof(TName), "_");



        /// <summary>
        ///   Gets the value of this reflected property on <paramref name="instance"/>, using MethodInfo.Invoke, not 
        ///   delegate caches.
        /// </summary>
        /// <param name="instance">
        ///   The instance to get the property from.
        /// </param>
        /// <returns>
        ///   The value of this property.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected property does not have a <see langword="get"/> accessor.
        /// </exception>
        [return: MaybeNull]
        public static TProperty GetViaInfo(TOwner instance)
        {
            if (_getter == null)
            {
                throw new InvalidOperationException("The reflected instance property {0}::{1} does not have a getter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            object result = _getter.Invoke(instance, null);
            return Reflect.AssertResultOrNull<TProperty>(_propertyInfo, result);
        }



        /// <summary>
        ///   Sets the value of this reflected property on <paramref name="instance"/>, using MethodInfo.Invoke, not on 
        ///   delegate caches.
        /// </summary>
        /// <param name="instance">
        ///   The instance to set the property on.
        /// </param>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the property does not have a <see langword="set"/> accessor.
        /// </exception>
        public static void SetViaInfo(TOwner instance, TProperty value)
        {
            if (_setter == null)
            {
                throw new InvalidOperationException("The reflected instance property {0}::{1} does not have a setter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            _setter.Invoke(instance, new object[] { value });
        }


        /// <summary>
        ///   Gets the value of this reflected property on <paramref name="instance"/>, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="instance">
        ///   The instance to get the property from.
        /// </param>
        /// <returns>
        ///   The value of this property.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected property does not have a <see langword="get"/> accessor.
        /// </exception>
        [return: MaybeNull]
        public static TProperty Get(TOwner instance)
        {
            if (_dynamicGetMethod == null)
            {
                throw new InvalidOperationException("The reflected instance property {0}::{1} does not have a getter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            return _dynamicGetMethod(instance);
        }

        /// <summary>
        ///   Gets the value of this reflected property on <paramref name="instance"/>, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved, and it throws if a return value is null.
        /// </summary>
        /// <param name="instance">
        ///   An instance.
        /// </param>
        /// <returns>
        ///   The value of this property.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected property does not have a <see langword="get"/> accessor or the value is null.
        /// </exception>
        [return: NotNull]
        public static TProperty Require(TOwner instance)
        {
            TProperty result = Get(instance);
            return Reflect.AssertNonNullResult<TProperty>(_propertyInfo, result);
        }




        /// <summary>
        ///   Sets the value of this reflected property on <paramref name="instance"/>, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="instance">
        ///   The instance to set the property on.
        /// </param>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the property does not have a <see langword="set"/> accessor.
        /// </exception>
        public static void Set(TOwner instance, TProperty value)
        {
            if (_dynamicSetMethod == null)
            {
                throw new InvalidOperationException("The reflected instance property {0}::{1} does not have a setter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            _dynamicSetMethod(instance, value);
        }
    }



    /// <summary>
    ///   Provides easy access to / acceleration of reflection member access for a static property of a specific <typeparamref name="TOwner"/> class.
    /// </summary>
    /// <typeparam name="TOwner">
    ///   The type that contains the static property.
    /// </typeparam>
    /// <typeparam name="TName">
    ///   A struct type whose name is the name of the static property.  
    ///   <para>This type's name can also use a member alias (<see cref="ReflectMemberAliasAttribute"/>) to point to any other name.</para>
    /// </typeparam> 
    /// <typeparam name="TProperty">
    ///   The type of the property's value.
    /// </typeparam>
    public static class ReflectedStaticProperty<TOwner, TName, TProperty>
        where TName : struct
    {
        private static readonly PropertyInfo _propertyInfo = Reflect.RequireStaticPropertyInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TProperty));

        private static readonly MethodInfo _getter = _propertyInfo.GetGetMethod(true);
        private static readonly MethodInfo _setter = _propertyInfo.GetSetMethod(true);

        private static readonly Func<TProperty> _dynamicGetMethod = _getter != null ? ReflectionIL.CreateDynamicStaticPropertyGetter<TOwner, TProperty>(_getter) : null;
        private static readonly Action<TProperty> _dynamicSetMethod = _setter != null ? ReflectionIL.CreateDynamicStaticPropertySetter<TOwner, TProperty>(_setter) : null;


        /// <summary>
        ///   Gets if this static reflected property has a getter or not.
        /// </summary>
        public static bool HasGetter => _getter != null;

        /// <summary>
        ///   Gets if this static reflected property has a setter or not.
        /// </summary>
        public static bool HasSetter => _setter != null;


        /// <summary>
        ///   Gets the value of this reflected static property, using MethodInfo.Invoke, not 
        ///   delegate caches.
        /// </summary>
        /// <returns>
        ///   The static propert's return value.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected property does not have a <see langword="get"/> accessor or the result has an 
        ///   unexpected type.
        /// </exception>
        [return: MaybeNull]
        public static TProperty GetViaInfo()
        {
            if (_getter == null)
            {
                throw new InvalidOperationException("The reflected static property {0}::{1} does not have a getter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            object result = _getter.Invoke(null, null);
            return Reflect.AssertResultOrNull<TProperty>(_propertyInfo, result);
        }



        /// <summary>
        ///   Sets the value of this reflected static property, using MethodInfo.Invoke, not 
        ///   delegate caches.
        /// </summary>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the property does not have a <see langword="set"/> accessor.
        /// </exception>
        public static void SetViaInfo(TProperty value)
        {
            if (_setter == null)
            {
                throw new InvalidOperationException("The reflected static property {0}::{1} does not have a setter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            _setter.Invoke(null, new object[] { value });
        }


        /// <summary>
        ///   Gets the value of this reflected static property, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <returns>
        ///   The value of this property.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected property does not have a <see langword="get"/> accessor.
        /// </exception>
        [return: MaybeNull]
        public static TProperty Get()
        {
            if (_dynamicGetMethod == null)
            {
                throw new InvalidOperationException("The reflected static property {0}::{1} does not have a getter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            return _dynamicGetMethod();
        }



        /// <summary>
        ///   Sets the value of this reflected static property, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the property does not have a <see langword="set"/> accessor.
        /// </exception>
        public static void Set(TProperty value)
        {
            if (_dynamicSetMethod == null)
            {
                throw new InvalidOperationException("The reflected static property {0}::{1} does not have a setter.".Fmt(_propertyInfo.DeclaringType?.FullName, _propertyInfo.Name));
            }

            _dynamicSetMethod(value);
        }
    }


    /// <summary>
    ///   Provides easy access to / acceleration of reflection member access for a field on a specific .NET-reflected object, declared by the Type of <typeparamref name="TOwner"/>.
    /// </summary>
    /// <typeparam name="TOwner">
    ///   The type that contains the field.
    /// </typeparam>
    /// <typeparam name="TName">
    ///   A struct type whose name is the name of the field.  
    ///   <para>This type's name can also use a member alias (<see cref="ReflectMemberAliasAttribute"/>) to point to any other name.</para>
    /// </typeparam> 
    /// <typeparam name="TField">
    ///   The type of the field's value.
    /// </typeparam> 
    public static class ReflectedField<TOwner, TName, TField>
        where TName : struct
    {
        private static readonly FieldInfo _fieldInfo = Reflect.RequireInstanceFieldInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TField));

        private static readonly Func<TOwner, TField> _dynamicGetMethod = ReflectionIL.CreateDynamicInstanceFieldGetter<TOwner, TField>(_fieldInfo);
        private static readonly Action<TOwner, TField> _dynamicSetMethod = ReflectionIL.CreateDynamicInstanceFieldSetter<TOwner, TField>(_fieldInfo);



        /// <summary>
        ///   Gets the value of this reflected field on <paramref name="instance"/>, using FieldInfo.GetValue, not on 
        ///   delegate caches.
        /// </summary>
        /// <param name="instance">
        ///   The instance to get the field from.
        /// </param>
        /// <returns>
        ///   The value of this field.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected field's type does not match as expected.
        /// </exception>
        [return: MaybeNull]
        public static TField GetViaInfo(TOwner instance)
        {
            object result = _fieldInfo.GetValue(instance);
            return Reflect.AssertResultOrNull<TField>(_fieldInfo, result);
        }



        /// <summary>
        ///   Sets the value of this reflected field on <paramref name="instance"/>, using FieldInfo.SetValue, not on 
        ///   delegate caches.
        /// </summary>
        /// <param name="instance">
        ///   The instance to set the field on.
        /// </param>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        public static void SetViaInfo(TOwner instance, TField value)
        {
            _fieldInfo.SetValue(instance, value);
        }


        /// <summary>
        ///   Gets the value of this reflected field on <paramref name="instance"/>, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="instance">
        ///   The instance to get the field from.
        /// </param>
        /// <returns>
        ///   The value of this field.
        /// </returns>
        [return: MaybeNull]
        public static TField Get(TOwner instance)
        {
            return _dynamicGetMethod(instance);
        }




        /// <summary>
        ///   Sets the value of this reflected field on <paramref name="instance"/>, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="instance">
        ///   The instance to set the field on.
        /// </param>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        public static void Set(TOwner instance, TField value)
        {
            _dynamicSetMethod(instance, value);
        }
    }



    /// <summary>
    ///   Provides easy access to / acceleration of reflection member access for a static field of a specific .NET-reflected class, declared by the Type of <typeparamref name="TOwner"/>.
    /// </summary>
    /// <typeparam name="TOwner">
    ///   The type that contains the static field.
    /// </typeparam>
    /// <typeparam name="TName">
    ///   A struct type whose name is the name of the static field.  
    ///   <para>This type's name can also use a member alias (<see cref="ReflectMemberAliasAttribute"/>) to point to any other name.</para>
    /// </typeparam>
    /// <typeparam name="TField">
    ///   The type of the field's value.
    /// </typeparam>
    public static class ReflectedStaticField<TOwner, TName, TField>
        where TName : struct
    {
        private static readonly FieldInfo _fieldInfo = Reflect.RequireStaticFieldInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TField));

        private static readonly Func<TField> _dynamicGetMethod = ReflectionIL.CreateDynamicStaticFieldGetter<TField>(_fieldInfo);
        private static readonly Action<TField> _dynamicSetMethod = ReflectionIL.CreateDynamicStaticFieldSetter<TField>(_fieldInfo);



        /// <summary>
        ///   Gets the value of this reflected static field, using FieldInfo.GetValue, not on 
        ///   delegate caches.
        /// </summary>
        /// <returns>
        ///   The static field's value.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///   Thrown if the reflected field's type does not match as expected.
        /// </exception>
        [return: MaybeNull]
        public static TField GetViaInfo()
        {
            object result = _fieldInfo.GetValue(null);
            return Reflect.AssertResultOrNull<TField>(_fieldInfo, result);
        }



        /// <summary>
        ///   Sets the value of this reflected static field, using FieldInfo.SetValue, not on 
        ///   delegate caches.
        /// </summary>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        public static void SetViaInfo(TField value)
        {
            _fieldInfo.SetValue(null, value);
        }


        /// <summary>
        ///   Gets the value of this reflected static field, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <returns>
        ///   The value of this field.
        /// </returns>
        [return: MaybeNull]
        public static TField Get()
        {
            return _dynamicGetMethod();
        }




        /// <summary>
        ///   Sets the value of this reflected static field, using delegate caches.  This
        ///   can throw type cache exceptions if the types are not fully-resolved.
        /// </summary>
        /// <param name="value">
        ///   The value to set.
        /// </param>
        public static void Set(TField value)
        {
            _dynamicSetMethod(value);
        }
    }



    /// <summary>
    ///   Provides access to useful IL constructs for reflection functionality.
    /// </summary>
    public static class ReflectionIL
    {
        /// <summary>
        ///   Creates a delegate that implements the getter for the specified <paramref name="fieldInfo"/> instance field on the specified <typeparamref name="TOwner"/> instance.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the instance that has the specified <paramref name="fieldInfo"/>; i.e. the declaring type of the field.
        /// </typeparam>
        /// <typeparam name="TField">
        ///   The type of the value returned by the field.
        /// </typeparam>
        /// <param name="fieldInfo">
        ///   The fieldInfo describing the field.
        /// </param>
        /// <returns>
        ///   A delegate instance that implements the getter when invoked.
        /// </returns>
        public static Func<TOwner, TField> CreateDynamicInstanceFieldGetter<TOwner, TField>(FieldInfo fieldInfo)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            Type d = typeof(Func<TOwner, TField>);
            var method = CreateDynamicInstanceFieldGetter(fieldInfo, d);
            return (Func<TOwner, TField>)method;
        }



        /// <summary>
        ///   Creates a delegate that implements the setter for the specified <paramref name="fieldInfo"/> instance field on the specified <typeparamref name="TOwner"/> instance.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the instance that has the specified <paramref name="fieldInfo"/>; i.e. the declaring type of the field.
        /// </typeparam>
        /// <typeparam name="TField">
        ///   The type of the value that the setter will receive and store on the field.
        /// </typeparam>
        /// <param name="fieldInfo">
        ///   The fieldInfo describing the field.
        /// </param>
        /// <returns>
        ///   A delegate instance that implements the setter when invoked.
        /// </returns>
        public static Action<TOwner, TField> CreateDynamicInstanceFieldSetter<TOwner, TField>(FieldInfo fieldInfo)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            Type d = typeof(Action<TOwner, TField>);
            var method = CreateDynamicInstanceFieldSetter(fieldInfo, d);
            return (Action<TOwner, TField>)method;
        }


        /// <summary>
        ///   Creates a getter method for the specified <paramref name="fieldInfo"/> given the specified <paramref name="delegateType"/>.
        /// </summary>
        /// <param name="fieldInfo">
        ///   The field to get the value of.
        /// </param>
        /// <param name="delegateType">
        ///   The Func type to return, as Func&lt;TOwner, TField>.  The TOwner param must be the same type as fieldInfo.DeclaringType.
        /// </param>
        /// <returns>
        ///   A delegate that calls a getter for the specified <paramref name="fieldInfo"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the argument <paramref name="fieldInfo"/> is null.
        /// </exception>
        public static Delegate CreateDynamicInstanceFieldGetter(FieldInfo fieldInfo, Type delegateType)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            var dynMethod = new DynamicMethod("Reflected_GetField_" + fieldInfo.DeclaringType.Name + "_" + fieldInfo.Name, fieldInfo.FieldType, new[] { fieldInfo.DeclaringType }, fieldInfo.DeclaringType.Module, true);

            var ilGenerator = dynMethod.GetILGenerator();

            // Load the first argument (the instance) onto the stack
            ilGenerator.Emit(OpCodes.Ldarg_0);

            // Load the field of instance specified in the FieldInfo
            ilGenerator.Emit(OpCodes.Ldfld, fieldInfo);

            // Return the stack value
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate(delegateType);
        }



        /// <summary>
        ///   Creates a setter method for the specified <paramref name="fieldInfo"/> given the specified <paramref name="delegateType"/>.
        /// </summary>
        /// <param name="fieldInfo">
        ///   The field to set the value of.
        /// </param>
        /// <param name="delegateType">
        ///   The Action type to return, as Action&lt;TOwner, TField>.  The TOwner param must be the same type as fieldInfo.DeclaringType.
        /// </param>
        /// <returns>
        ///   A delegate that calls a setter for the specified <paramref name="fieldInfo"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the argument <paramref name="fieldInfo"/> is null.
        /// </exception>
        public static Delegate CreateDynamicInstanceFieldSetter(FieldInfo fieldInfo, Type delegateType)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            var dynMethod = new DynamicMethod("Reflected_SetField_" + fieldInfo.DeclaringType.Name + "_" + fieldInfo.Name, null, new[] { fieldInfo.DeclaringType, fieldInfo.FieldType }, fieldInfo.DeclaringType.Module, true);

            var ilGenerator = dynMethod.GetILGenerator();

            // Load the first argument (the instance) 
            ilGenerator.Emit(OpCodes.Ldarg_0);

            // Load the second argument (the value to store in the field)
            ilGenerator.Emit(OpCodes.Ldarg_1);

            // Store the value in the field of instance specified in the FieldInfo
            ilGenerator.Emit(OpCodes.Stfld, fieldInfo);

            // Return
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate(delegateType);
        }


        /// <summary>
        ///   Creates a delegate that implements the getter for the specified <paramref name="fieldInfo"/> static (i.e. class) field.
        /// </summary>
        /// <typeparam name="TField">
        ///   The type of the value returned by the field.
        /// </typeparam>
        /// <param name="fieldInfo">
        ///   The fieldInfo describing the field.
        /// </param>
        /// <returns>
        ///   A delegate instance that implements the getter when invoked.
        /// </returns>
        public static Func<TField> CreateDynamicStaticFieldGetter<TField>(FieldInfo fieldInfo)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            Type d = typeof(Func<TField>);
            var method = CreateDynamicStaticFieldGetter(fieldInfo, d);
            return (Func<TField>)method;
        }



        /// <summary>
        ///   Creates a delegate that implements the setter for the specified <paramref name="fieldInfo"/> static (i.e. class) field.
        /// </summary>
        /// <typeparam name="TField">
        ///   The type of the value that the setter will receive and store on the field.
        /// </typeparam>
        /// <param name="fieldInfo">
        ///   The fieldInfo describing the field.
        /// </param>
        /// <returns>
        ///   A delegate instance that implements the setter when invoked.
        /// </returns>
        public static Action<TField> CreateDynamicStaticFieldSetter<TField>(FieldInfo fieldInfo)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            Type d = typeof(Action<TField>);
            var method = CreateDynamicStaticFieldSetter(fieldInfo, d);
            return (Action<TField>)method;
        }


        /// <summary>
        ///   Creates a getter method for the specified <paramref name="fieldInfo"/> given the specified <paramref name="delegateType"/>.
        /// </summary>
        /// <param name="fieldInfo">
        ///   The field to get the value of.
        /// </param>
        /// <param name="delegateType">
        ///   The Func type to return, as Func&lt;TField>.
        /// </param>
        /// <returns>
        ///   A delegate that calls a getter for the specified <paramref name="fieldInfo"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the argument <paramref name="fieldInfo"/> is null.
        /// </exception>
        public static Delegate CreateDynamicStaticFieldGetter(FieldInfo fieldInfo, Type delegateType)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            var dynMethod = new DynamicMethod("Reflected_GetField_" + fieldInfo.DeclaringType.Name + "_" + fieldInfo.Name, fieldInfo.FieldType, null, fieldInfo.DeclaringType.Module, true);

            var ilGenerator = dynMethod.GetILGenerator();

            // Load the specified static field onto the stack
            ilGenerator.Emit(OpCodes.Ldsfld, fieldInfo);

            // Return the stack value
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate(delegateType);
        }



        /// <summary>
        ///   Creates a setter method for the specified <paramref name="fieldInfo"/> given the specified <paramref name="delegateType"/>.
        /// </summary>
        /// <param name="fieldInfo">
        ///   The field to set the value of.
        /// </param>
        /// <param name="delegateType">
        ///   The Action type to return, as Action&lt;TField>.
        /// </param>
        /// <returns>
        ///   A delegate that calls a setter for the specified <paramref name="fieldInfo"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if the argument <paramref name="fieldInfo"/> is null.
        /// </exception>
        public static Delegate CreateDynamicStaticFieldSetter(FieldInfo fieldInfo, Type delegateType)
        {
            if (fieldInfo == null) throw new ArgumentNullException(nameof(fieldInfo));

            var dynMethod = new DynamicMethod("Reflected_SetField_" + fieldInfo.DeclaringType.Name + "_" + fieldInfo.Name, null, new[] { fieldInfo.FieldType }, fieldInfo.DeclaringType.Module, true);

            var ilGenerator = dynMethod.GetILGenerator();

            // Load the first argument (the value) 
            ilGenerator.Emit(OpCodes.Ldarg_0);

            // Store the value in the static field specified in the FieldInfo
            ilGenerator.Emit(OpCodes.Stsfld, fieldInfo);

            // Return
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate(delegateType);
        }


        /// <summary>
        ///   Creates a getter, as a delegate of the specified <paramref name="getter"/> method, that calls the 
        ///   given instance's getter method.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the .NET object that the getter is called on (aka the 'declaring' type).
        /// </typeparam>
        /// <typeparam name="TProperty">
        ///   The matching value that will be returned by the Func.
        /// </typeparam>
        /// <param name="getter">
        ///   Typically retrieved from a PropertyInfo, the getter method must not have any parameters.
        /// </param>
        /// <returns>
        ///   A Func&lt;<typeparamref name="TOwner"/>, <typeparamref name="TProperty"/>> that when invoked calls the <paramref name="getter"/> method directly.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="getter"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   Thrown if <paramref name="getter"/> has any parameters.
        /// </exception>
        public static Func<TOwner, TProperty> CreateDynamicInstancePropertyGetter<TOwner, TProperty>(MethodInfo getter)
        {
            if (getter == null) throw new ArgumentNullException(nameof(getter));
            if (getter.GetParameters().Length != 0)
            {
                throw new ArgumentException("The property getter method must not have any parameters.");
            }

            var fn = new DelegateType(typeof(Func<TOwner, TProperty>));
            object method = CreateDynamicInstanceMethod(fn, getter);
            return (Func<TOwner, TProperty>)method;
        }



        /// <summary>
        ///   Creates a setter, as a delegate of the specified <paramref name="setter"/> method, that calls the 
        ///   given instance's setter method.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the .NET object that the setter is called on (aka the 'declaring' type).
        /// </typeparam>
        /// <typeparam name="TProperty">
        ///   The value that will be passed as the method's only parameter.
        /// </typeparam>
        /// <param name="setter">
        ///   Typically retrieved from a PropertyInfo, the setter method must exactly match the parameters.
        /// </param>
        /// <returns>
        ///   An Action&lt;<typeparamref name="TOwner"/>, <typeparamref name="TProperty"/>> that when invoked calls the <paramref name="setter"/> method directly.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="setter"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   Thrown if <paramref name="setter"/> doesn't have the correct parameters.
        /// </exception>
        public static Action<TOwner, TProperty> CreateDynamicInstancePropertySetter<TOwner, TProperty>(MethodInfo setter)
        {
            if (setter == null) throw new ArgumentNullException(nameof(setter));
            var typeProp = typeof(TProperty);

            var setterParams = setter.GetParameters();
            if (setterParams.Length != 1)
            {
                throw new ArgumentException("Expected the property setter's method to have exactly 1 parameter but encountered {0:N0}.".Fmt(setterParams.Length), nameof(setter));
            }

            var setterParam_type = setterParams[0].ParameterType;
            if (!setterParam_type.IsAssignableFrom(typeProp))
            {
                throw new ArgumentException("Expected the property setter's method's single parameter's type ({0}) to be assignable from TProperty ({1}), but it is not.".Fmt(setterParam_type.FullName, typeProp.FullName), nameof(setter));
            }

            var fn = new DelegateType(typeof(Action<TOwner, TProperty>));
            object method = CreateDynamicInstanceMethod(fn, setter);
            return (Action<TOwner, TProperty>)method;
        }


        /// <summary>
        ///   Creates a dynamic-IL method (delegate) that calls the method info object in 
        ///   <paramref name="methodInfo"/> directly.
        /// </summary>
        /// <param name="methodInfo">
        ///   The method info to get a direct-calling MethodInfo for.
        /// </param>
        /// <typeparam name="TDelegate">
        ///   The type of the delegate type to return.
        /// </typeparam>
        /// <returns>
        ///   A delegate that when invoked calls the <paramref name="methodInfo"/> method.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="methodInfo"/> is null.</exception>
        public static TDelegate CreateDynamicInstanceMethod<TDelegate>(MethodInfo methodInfo) where TDelegate : Delegate
        {
            if (methodInfo == null) throw new ArgumentNullException(nameof(methodInfo));

            var delegateType = typeof(TDelegate);
            object method = CreateDynamicInstanceMethod(new DelegateType(delegateType), methodInfo);
            return (TDelegate)method;
        }



        /// <summary>
        ///   Creates a dynamic-IL method (delegate) that calls the method info object in 
        ///   <paramref name="methodInfo"/> directly.
        /// </summary>
        /// <param name="methodInfo">
        ///   The method info to get a direct-calling MethodInfo for.
        /// </param>
        /// <param name="delegateType">
        ///   The type of the delegate type to return.
        /// </param>
        /// <returns>
        ///   A delegate that when invoked calls the <paramref name="methodInfo"/> method.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="methodInfo"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   Thrown if <paramref name="methodInfo"/> is a static (i.e. class) method.
        /// </exception>
        private static Delegate CreateDynamicInstanceMethod(DelegateType delegateType, MethodInfo methodInfo)
        {
            if (methodInfo == null) throw new ArgumentNullException(nameof(methodInfo));
            if (methodInfo.IsStatic)
            {
                throw new ArgumentException("Expected a non-static (i.e. instance) MethodInfo but the MethodInfo points to a static member.", nameof(methodInfo));
            }

            if (methodInfo.DeclaringType == null)
            {
                throw new ArgumentException("methodInfo.DeclaringType is null.", nameof(methodInfo));
            }

            Type otherType = methodInfo.DeclaringType;

            // The argument offset for ldargs is 1 because the instance itself has to be an argument
            // but the order of the arguments in the Type[] itself will remain the same, as per below.
            var delegateReturnType = delegateType.ReturnType;
            var methodReturnType = methodInfo.ReturnType;

            if (!delegateReturnType.IsAssignableFrom(methodReturnType))
            {
                throw new ArgumentException("The return-type of the specified Delegate Type ({0}) cannot be used to represent the internal MethodInfo's actual return type of: {1}.".Fmt(delegateReturnType, methodInfo.ReturnType), nameof(delegateType));
            }

            var methodParameterTypes = methodInfo.GetParameterTypes();

            Type[] typeArgs = new Type[methodParameterTypes.Length + 1];
            typeArgs[0] = otherType;
            for (int i = 1; i < typeArgs.Length; i++) typeArgs[i] = methodParameterTypes[i - 1];

            var dynMethod = new DynamicMethod("Reflected_" + methodInfo.Name, methodInfo.ReturnType, typeArgs, methodInfo.DeclaringType.Module, true);
            var ilGenerator = dynMethod.GetILGenerator();

            // Push things onto the stack, which will be the instance and any parameters:
            for (byte i = 0; i < typeArgs.Length; i++)
            {
                if (i == 0)
                {
                    if (otherType.IsValueType) ilGenerator.Emit(OpCodes.Ldarga_S, (byte)0); // a struct's method takes the address of the instance
                    else ilGenerator.Emit(OpCodes.Ldarg_0);
                }
                else if (i == 1)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_1);
                }
                else if (i == 2)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_2);
                }
                else if (i == 3)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_3);
                }
                else
                {
                    ilGenerator.Emit(OpCodes.Ldarg_S, i); // Insttruction limits this to bytes.
                }
            }

            ilGenerator.EmitCall(otherType.IsValueType ? OpCodes.Call : OpCodes.Callvirt, methodInfo, null);
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate((Type)delegateType);
        }


        /// <summary>
        ///   Creates a getter, as a delegate of the specified <paramref name="getter"/> method, that calls the 
        ///   given static (i.e. class) member's getter method.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the .NET class that declares the static member.
        /// </typeparam>
        /// <typeparam name="TProperty">
        ///   The method's return type, and also the return type of the C# Func.
        /// </typeparam>
        /// <param name="getter">
        ///   Typically retrieved from a PropertyInfo, the getter method must not have any parameters.
        /// </param>
        /// <returns>
        ///   A Func that when invoked calls the <paramref name="getter"/> method directly.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="getter"/> is null.
        /// </exception>
        public static Func<TProperty> CreateDynamicStaticPropertyGetter<TOwner, TProperty>(MethodInfo getter)
        {
            if (getter == null) throw new ArgumentNullException(nameof(getter));

            var typeDelegate = typeof(Func<TProperty>);
            object method = CreateDynamicStaticMethod(getter, typeDelegate, Array.Empty<Type>());
            return (Func<TProperty>)method;
        }



        /// <summary>
        ///   Creates a setter, as a delegate of the specified <paramref name="setter"/> method, that calls the 
        ///   given static (i.e. class) member's setter method.
        /// </summary>
        /// <typeparam name="TOwner">
        ///   The type of the .NET class that declares the static member.
        /// </typeparam>
        /// <typeparam name="TProperty">
        ///   The method's single input parameter's type, and also the input type of the Action.
        /// </typeparam>
        /// <param name="setter">
        ///   Typically retrieved from a PropertyInfo, the setter method must exactly match the parameters.
        /// </param>
        /// <returns>
        ///   An Action that when invoked calls the <paramref name="setter"/> method directly.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="setter"/> is null.
        /// </exception>
        public static Action<TProperty> CreateDynamicStaticPropertySetter<TOwner, TProperty>(MethodInfo setter)
        {
            if (setter == null) throw new ArgumentNullException(nameof(setter));

            var typeDelegate = typeof(Action<TProperty>);
            object method = CreateDynamicStaticMethod(setter, typeDelegate, new[] { typeof(TProperty) });
            return (Action<TProperty>)method;
        }



        /// <summary>
        ///   Creates a dynamic-IL method (delegate) that calls the method info object in 
        ///   <paramref name="methodInfo"/> directly.
        /// </summary>
        /// <param name="methodInfo">
        ///   The method info to get a direct-calling MethodInfo for.
        /// </param>
        /// <typeparam name="TDelegate">
        ///   The type of the delegate type to return.
        /// </typeparam>
        /// <returns>
        ///   A delegate that when invoked calls the <paramref name="methodInfo"/> method.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="methodInfo"/> is null.</exception>
        public static TDelegate CreateDynamicStaticMethod<TDelegate>(MethodInfo methodInfo) where TDelegate : Delegate
        {
            if (methodInfo == null) throw new ArgumentNullException(nameof(methodInfo));

            var delegateType = typeof(TDelegate);
            Type[] methodParameterTypes = methodInfo.GetParameters().Select(p => p.ParameterType).ToArray();

            object method = CreateDynamicStaticMethod(methodInfo, delegateType, methodParameterTypes);
            return (TDelegate)method;
        }


        /// <summary>
        ///   Creates a delegate of the specified type that will call the specified static method without needing 
        ///   reflection or other expensive operations.
        /// </summary>
        /// <param name="methodInfo">
        ///   The static method to call, i.e. SomeClass::doWork(...).
        /// </param>
        /// <param name="delegateType">
        ///   The type of the delegate, e.g. C#'s Func&lt;int, bool> 
        ///   if methodInfo = 'bool SomeClass::doWork(int)'.
        /// </param>
        /// <param name="methodParameterTypes">
        ///   An array containing the parameter types of methodInfo's method.  null or an empty array means 
        ///   there are no parameters.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="methodInfo"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///   Thrown if <paramref name="delegateType"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   Thrown if <paramref name="methodInfo"/> is for an instance member, not a static member.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   Thrown if the return-type of the specified MethodInfo is not assignable to the Return type of the Invoke() method of the delegate type specified by <paramref name="delegateType"/>.
        /// </exception>
        private static Delegate CreateDynamicStaticMethod(MethodInfo methodInfo, Type delegateType, Type[] methodParameterTypes)
        {
            if (methodInfo == null) throw new ArgumentNullException(nameof(methodInfo));
            if (delegateType == null) throw new ArgumentNullException(nameof(delegateType));
            if (!methodInfo.IsStatic)
            {
                throw new ArgumentException($"The specified methodInfo is for an instance member, not a static member.", nameof(methodInfo));
            }

            // We don't have to check the methodInfo DeclaringType because static 
            // members don't have an instance pased to them if they're accessed normally.

            var delegateReturnType = delegateType.GetMethod("Invoke").ReturnType;
            if (!delegateReturnType.IsAssignableFrom(methodInfo.ReturnType))
            {
                throw new ArgumentException("The return-type of the specified Delegate Type ({0}) does not match the return-type of the specified MethodInfo: {1}.".Fmt(delegateReturnType, methodInfo.ReturnType), nameof(delegateType));
            }

            // No need for argument offset since no instance itself is an argument because the method is static.
            int methodParameterCount;
            if (methodParameterTypes == null)
            {
                methodParameterCount = 0;
            }
            else
            {
                if (methodParameterTypes.Length == 0)
                {
                    methodParameterTypes = null;
                    methodParameterCount = 0;
                }
                else
                {
                    methodParameterCount = methodParameterTypes.Length;
                }
            }

            var dynMethod = new DynamicMethod("Reflected_" + methodInfo.Name, methodInfo.ReturnType, methodParameterTypes, methodInfo.DeclaringType.Module, true);
            var ilGenerator = dynMethod.GetILGenerator();

            // Push things onto the stack, which will just be any parameters:
            for (byte i = 0; i < methodParameterCount; i++)
            {
                if (i == 0)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_0);
                }
                else if (i == 1)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_1);
                }
                else if (i == 2)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_2);
                }
                else if (i == 3)
                {
                    ilGenerator.Emit(OpCodes.Ldarg_3);
                }
                else
                {
                    ilGenerator.Emit(OpCodes.Ldarg_S, i); // Instruction limits this to bytes.
                }
            }

            ilGenerator.EmitCall(OpCodes.Call, methodInfo, null);
            ilGenerator.Emit(OpCodes.Ret);

            return dynMethod.CreateDelegate(delegateType);
        }


        /// <summary>
        ///   Creates a Func that when invoked returns the size of the struct representing the specified Type parameter exactly,
        ///   or if the Type is a class it will return the size of an IntPtr in the underlying architecture.
        /// </summary>
        /// <typeparam name="T">
        ///   Any type
        /// </typeparam>
        /// <returns>
        ///   A Func&lt;int> that when invoked returns the number of bytes required to store an instance of the type <typeparamref name="T"/>.
        /// </returns>
        public static Func<int> CreateGetSizeOfTypeFunc<T>()
        {
            var typeOfType = typeof(T);
            if (typeOfType.IsValueType)
            {
                var method = new DynamicMethod("SizeOfType_" + typeOfType.FullName, typeof(int), Array.Empty<Type>());
                var ilGenerator = method.GetILGenerator();
                ilGenerator.Emit(OpCodes.Sizeof, typeof(T));
                ilGenerator.Emit(OpCodes.Ret);
                return (Func<int>)method.CreateDelegate(typeof(Func<int>));
            }
            else if (typeOfType.IsClass)
            {
                return GetIntPtrSize;
            }

            return null;
        }


        private static int GetIntPtrSize()
        {
            return IntPtr.Size;
        }
    }




    /// <summary>
    ///   Defines an alias for a Type when defining reflected property or field objects, so that the owner type can be resolved to another Type than the one named.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class ReflectTypeAliasAttribute : Attribute
    {
        /// <summary>Points to a Type specified in an actual 'typeof' expression.</summary>
        /// <param name="targetType">Any type to point the type alias to.</param>
        /// <exception cref="ArgumentNullException">Thrown if targetType is null.</exception>
        public ReflectTypeAliasAttribute(Type targetType)
        {
            this.TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
            this.TargetTypeName = targetType.FullName;
        }

        /// <summary>Specifies the name of a .NET Type, to be resolved with <see cref="System.Type.GetType(string, bool)"/>.</summary>
        /// <param name="targetTypeName">The full namespace-prefixed name of the .NET Type to point the type alias to.</param>
        /// <exception cref="ArgumentNullException">Thrown if targetTypeName is null or whitespace.</exception>
        public ReflectTypeAliasAttribute(string targetTypeName)
        {
            if (string.IsNullOrWhiteSpace(targetTypeName))
            {
                throw new ArgumentNullException(nameof(targetTypeName));
            }

            this.TargetType = null;
            this.TargetTypeName = targetTypeName;
        }


        /// <summary>
        ///   Gets the <see cref="TargetType"/> if specified directly using a 'typeof(...)' exression, or the Type found with the .NET reflection <see cref="System.Type.GetType(string, bool)"/> method if <see cref="TargetType"/> is null.
        /// </summary>
        /// <returns>The Type.</returns>
        /// <exception cref="TypeLoadException">Thrown if the Type specified by name could not be found.</exception>
        public Type GetTargetType()
        {
            Type result = TargetType;

            if (result != null)
            {
                return result;
            }

            return Type.GetType(TargetTypeName, throwOnError: true);
        }


        /// <summary>
        ///   Gets the Type this alias points to, if it was specified directly; otherwise null.
        /// </summary>
        public Type TargetType
        {
            get;
        }


        /// <summary>
        ///   Gets the full name of the Type this alias points to.
        /// </summary>
        public string TargetTypeName
        {
            get;
        }
    }

    

    /// <summary>
    ///   Defines an alias for a type member (i.e. a property or a field) when defining <see cref="ReflectedProperty{TOwner, TName, TProperty}"/> and <see cref="ReflectedField{TOwner, TName, TField}"/> objects, so that the member can be looked up by another name than the one of the declaring struct type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class ReflectMemberAliasAttribute : Attribute
    {
        /// <summary>
        ///   Creates an alias for a .NET member.
        /// </summary>
        /// <param name="memberName">
        ///   The member's name.
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown if memberName is null or whitespace.</exception>
        public ReflectMemberAliasAttribute(string memberName)
        {
            if (string.IsNullOrWhiteSpace(memberName))
            {
                throw new ArgumentNullException(nameof(memberName));
            }

            this.MemberName = memberName;
        }


        /// <summary>
        ///   Gets the member name that is being aliased.
        /// </summary>
        public string MemberName
        {
            get;
        }
    }
}
