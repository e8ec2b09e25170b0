/*
 * Turns a sequence of objects into a DbDataReader by wrapping an ObjectDataReader built from the
 * map and items. The wrapper owns that reader (leaveOpen is false) and keeps a typed reference to
 * it for forwarding HasRows, GetOrdinal and GetValues.
 */
using System.Collections.Generic;

namespace Meldanor.Utility.Data;

public class ObjectDbDataReader<T> : BaseDataReaderDataReader
{
    private readonly ObjectDataReader<T> odr;

    public ObjectDbDataReader(ObjectDataReaderMap<T> map, IEnumerable<T?> items) : this(new ObjectDataReader<T>(map, items))
    {
    }

    private ObjectDbDataReader(ObjectDataReader<T> odr) : base(odr, false)
    {
        this.odr = odr;
    }

    public override bool HasRows => odr.HasRows;

    public override int GetOrdinal(string name) => odr.GetOrdinal(name);

    public override int GetValues(object?[] values) => odr.GetValues(values);
}
