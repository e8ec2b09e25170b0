using System.Collections.Generic;

namespace Meldanor.Utility.Data
{
	/// <summary>The columns of an object data reader map, regardless of the item type.</summary>
	public interface IObjectDataReaderMap
	{
		IReadOnlyList<ObjectColumn> Columns { get; }
	}
}
