// Jet engine stand-in: the OLE DB parameter types that the code names. The stand-in binds each value by
// its own .NET type; only DBDate changes it (to the date part).
namespace JetOleDb
{
    public enum OleDbType
    {
        Boolean,
        Date,
        DBDate,
        DBTimeStamp,
        Double,
        Integer,
        Single,
        SmallInt,
        VarWChar
    }
}
