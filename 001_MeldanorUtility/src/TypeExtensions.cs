/*
 * Reflection helpers on Type: getting a TypeCode, detecting static classes, and testing whether a
 * type implements an interface. ImplementsInterface checks its arguments and then takes one of two
 * paths. For an open generic interface it matches by full name through GetInterface. Otherwise it
 * scans the type's implemented interfaces for one that can be assigned to the requested interface.
 */
using System;
using System.Reflection;

namespace Meldanor.Utility
{
    public static class TypeExtensions
    {
        public static TypeCode GetTypeCode( this Type type )
        {
            return Type.GetTypeCode( type );
        }

        public static bool IsStaticClass( this Type type )
        {
            if ( type == null )
            {
                throw new ArgumentNullException( "type" );
            }

            // Static classes are emitted as both abstract and sealed, so only this combination
            // identifies them. A class that is only abstract, or only sealed, gives false.
            return type.IsClass && type.IsAbstract && type.IsSealed;
        }

        public static bool ImplementsInterface( this Type type, Type interfaceType )
        {
            if ( type == null ) throw new ArgumentNullException( "type" );
            if ( interfaceType == null ) throw new ArgumentNullException( "interfaceType" );

            if ( interfaceType.IsInterface == false )
            {
                throw new ArgumentException( "Type \"{0}\" is not an interface type.".FmtInv( interfaceType.FullName ), "interfaceType" );
            }

            // Only TypeInfo exposes ImplementedInterfaces, so any other Type subclass is rejected
            // in the else branch.
            if ( type is TypeInfo typeInfo )
            {
                if ( interfaceType.ContainsGenericParameters )
                {
                    // http://stackoverflow.com/questions/5461295/using-isassignablefrom-with-generic-types
                    // https://connect.microsoft.com/VisualStudio/feedback/details/299974/type-isassignablefrom-behavior-with-open-generic-interface-types

                    if ( string.IsNullOrWhiteSpace( interfaceType.FullName ) )
                    {
                        throw new NotImplementedException( "Interface types with null FullName properties are not currently supported." );
                    }

                    // Matching by name lets an open definition such as IList<> match a type that
                    // implements IList<int>.
                    return type.GetInterface( interfaceType.FullName ) != null;
                }
                else
                {
                    foreach ( Type implementedInterfaceType in typeInfo.ImplementedInterfaces )
                    {
                        // Assignability also accepts an implemented interface that derives from
                        // the requested one.
                        if ( interfaceType.IsAssignableFrom( implementedInterfaceType ) )
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                throw new ArgumentException( "Expected TypeInfo but encountered " + type.GetType().FullName + "." );
            }

            // This is reached only when the scan finds no assignable interface.
            return false;
        }
    }
}
