using System;
using System.Linq;
using System.Reflection;

namespace Meldanor.Utility
{
	/// <summary>Creates instances through public or non-public instance constructors.</summary>
	public static class Activator2
	{
		private const BindingFlags _ctorFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Calls a constructor of <typeparamref name="T"/> that has no parameters or only optional ones (which get their default values).</summary>
		/// <exception cref="MissingMethodException">No such constructor exists.</exception>
		public static T CreateInstance<T>()
		{
			foreach( ConstructorInfo ctor in typeof(T).GetConstructors( _ctorFlags ).OrderBy( c => c.GetParameters().Length ) )
			{
				ParameterInfo[] parameters = ctor.GetParameters();
				if( parameters.All( p => p.IsOptional ) )
				{
					Object?[] args = parameters.Select( p => p.HasDefaultValue ? p.DefaultValue : null ).ToArray();
					return (T)ctor.Invoke( args );
				}
			}

			throw new MissingMethodException( "No constructor without required parameters was found on " + typeof(T).FullName + "." );
		}

		/// <summary>Calls the constructor of <typeparamref name="T"/> whose parameters take <paramref name="args"/> (a <see langword="null"/> argument fits any reference or nullable parameter).</summary>
		/// <exception cref="MissingMethodException">No such constructor exists.</exception>
		public static T CreateInstance<T>( params Object?[] args )
		{
			args ??= new Object?[] { null };

			foreach( ConstructorInfo ctor in typeof(T).GetConstructors( _ctorFlags ) )
			{
				ParameterInfo[] parameters = ctor.GetParameters();
				if( parameters.Length == args.Length && parameters.Zip( args, ArgumentFits ).All( fits => fits ) )
				{
					return (T)ctor.Invoke( args );
				}
			}

			throw new MissingMethodException( "No constructor taking the " + args.Length + " given argument(s) was found on " + typeof(T).FullName + "." );
		}

		private static Boolean ArgumentFits( ParameterInfo parameter, Object? arg )
		{
			Type type = parameter.ParameterType;
			if( arg == null ) return !type.IsValueType || Nullable.GetUnderlyingType( type ) != null;
			return type.IsInstanceOfType( arg );
		}
	}
}
