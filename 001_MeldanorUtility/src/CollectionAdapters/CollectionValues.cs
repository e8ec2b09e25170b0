/*
 * Builds a marker string once per process, when the class is first used. It joins a new GUID, an
 * underscore and 12 random bytes rendered by CryptoStrings.
 */
namespace Meldanor.Utility.CollectionAdapters {
	public static class CollectionValues {
		/// <summary>
		///		A string name that is unpredictable in the lifetime of the current clr that can be used in external data structures to signal a null value instead of a missing value. For example in name-value collections.
		/// </summary>
		public static string NullStringKey { get; } = CreateUnpredictableString();

		private static string CreateUnpredictableString() {
			var guidString = System.Guid.NewGuid().FmtInv("N");
			var nonceString = CryptoStrings.GetRandomBytesAsBase64(12);
			return (guidString + "_" + nonceString);
		}
	}
}
