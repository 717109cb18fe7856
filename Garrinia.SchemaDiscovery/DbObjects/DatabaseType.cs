namespace Garrinia.SchemaDiscovery.DbObjects
{
    /// <summary>
    /// Provider-neutral database types: the members of System.Data.DbType with their values, and
    /// Variant for a value whose type is not known.
    /// </summary>
    public enum DatabaseType
    {
        AnsiString, Binary, Byte, Boolean, Currency, Date, DateTime, Decimal, Double, Guid, Int16,
        Int32, Int64, Object, SByte, Single, String, Time, UInt16, UInt32, UInt64, VarNumeric,
        AnsiStringFixedLength, StringFixedLength, Xml = 25, DateTime2, DateTimeOffset, Variant
    }
}
