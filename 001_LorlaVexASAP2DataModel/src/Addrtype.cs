namespace LorlaVex.ASAP2.DataModel

{
    /// <summary>
    /// How a record layout entry is addressed.
    /// </summary>
    public enum Addrtype

    {

        NO,

        DIRECT,

        PBYTE,

        PWORD,

        PLONG

    }

}
