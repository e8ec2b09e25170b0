/*
 * Builds delegates that reinterpret one struct value as another struct type without converting it.
 * CreateValueCast first checks that both types declare matching StructLayout settings and the same
 * sequence of field types. It then emits a dynamic method whose body only loads its argument and
 * returns it, so the bits of a TFrom come back typed as TTo. Any mismatch throws
 * InvalidOperationException before any IL is emitted.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace Meldanor.Utility.Internal{
	public static class GenericsIL{
		public static Func<TFrom,TTo> CreateValueCast<TFrom,TTo>() where TFrom : struct where TTo : struct {
			ValidateCompatibleTypes( typeof(TFrom), typeof(TTo) );

			var dummyType   = typeof(UnsafeValueCasts<TFrom,TTo>);
			// The method is attached to the module that holds UnsafeValueCasts, and skipVisibility
			// is set, so the emitted code can handle non-public struct types.
			var dynMethod   = new DynamicMethod( typeof(TFrom).Name + "_to_" + typeof(TTo).Name, typeof(TTo), new Type[]{ typeof(TFrom) }, dummyType.Module, skipVisibility: true );
			var iLGenerator = dynMethod.GetILGenerator();

			// There are only two opcodes: push argument 0 and return it. The runtime treats the
			// returned stack value as a TTo.
			iLGenerator.Emit( OpCodes.Ldarg_0 );
			iLGenerator.Emit( OpCodes.Ret     );

			return (Func<TFrom,TTo>)dynMethod.CreateDelegate(typeof(Func<TFrom,TTo>));
		}

		private static void ValidateCompatibleTypes( Type from, Type to ){
			if( from == null ) throw new ArgumentNullException( nameof(from) );
			if(   to == null ) throw new ArgumentNullException( nameof(to)   );

			// Identical types skip every check, so casting a type to itself needs no StructLayout
			// attribute.
			if( from == to ) return;

			var fromLayoutAttr =  from.StructLayoutAttribute;
			if( fromLayoutAttr == null ) throw new InvalidOperationException( "Cannot create value-type cast from " + from.FullName + " to " + to.FullName + ": The " + from.Name + " type does not have a [StructLayout] attribute." );

			var toLayoutAttr =  to.StructLayoutAttribute;
			if( toLayoutAttr == null )   throw new InvalidOperationException( "Cannot create value-type cast from " + from.FullName + " to " + to.FullName + ": The " +   to.Name + " type does not have a [StructLayout] attribute." );

			if( fromLayoutAttr.Pack  != toLayoutAttr.Pack ||
				fromLayoutAttr.Size  != toLayoutAttr.Size ||
				fromLayoutAttr.Value != toLayoutAttr.Value ) throw new InvalidOperationException( $"Cannot create value-type cast from {from.FullName} to {to.FullName}: The types have different struct layouts: Pack: {fromLayoutAttr.Pack} vs {toLayoutAttr.Pack}. Size: {fromLayoutAttr.Size} vs {toLayoutAttr.Size}. Layout: {fromLayoutAttr.Value} vs {toLayoutAttr.Value}." );

			if( !HaveSameFields( from, to ) ) throw new InvalidOperationException( $"Cannot create value-type cast from {from.FullName} to {to.FullName}: The types have different fields." );
		}

		private static bool HaveSameFields( Type from, Type to ){
			const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

			FieldInfo[] fromFields = from.GetFields( bindingFlags );
			FieldInfo[] toFields   =   to.GetFields( bindingFlags );
			// Field types are compared pairwise by array position and names are ignored. So fields
			// (int a, float b) match (int x, float y) but do not match (float, int).
			if( fromFields.Length != toFields.Length ) return false;

			if( fromFields.Length == toFields.Length ) {
				for( Int32 i = 0; i < fromFields.Length; i++ ) {
					FieldInfo fromField = fromFields[i];
					FieldInfo   toField =   toFields[i];

					if( fromField.FieldType != toField.FieldType ) return false;
				}
			}

			return true;
		}
	}
}
