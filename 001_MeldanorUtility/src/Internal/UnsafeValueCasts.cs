/*
 * Holds one generated struct-reinterpreting delegate per TFrom/TTo pair, created and validated
 * when that pair is first used.
 */
using System;

namespace Meldanor.Utility.Internal{
	public static class UnsafeValueCasts<TFrom, TTo> where TFrom : struct where TTo : struct{
		private static readonly Func<TFrom,TTo> _convertFunc = GenericsIL.CreateValueCast<TFrom,TTo>();
		
		public static TTo Convert( TFrom source ) => _convertFunc.Invoke( source );
	}
}
