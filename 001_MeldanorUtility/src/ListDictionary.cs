/*
 * Error-level obsolete stub pointing to MultiValueDictionary; it cannot be instantiated.
 */
using System;

namespace Meldanor.Utility;

	[Obsolete( $"Use {nameof(MultiValueDictionary)} instead.", true )]
	public abstract class ListDictionary
	{
		private ListDictionary() { }
	}
