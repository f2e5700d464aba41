namespace LorlaVex.ASAP2.DataModel {
    /// <summary>
    /// Values up to CALIBRATION_VARIABLES are the segment forms. The PRG_ values are the forms
    /// MemoryLayout stores.
    /// </summary>
    public enum PrgType {
        CODE,
        DATA,
        RESERVED,
        OFFLINE_DATA,
        VARIABLES,
        EXCLUDED_FROM_FLASH,
        SERAM,
        CALIBRATION_VARIABLES,
        PRG_CODE,
        PRG_DATA,
        PRG_RESERVED
    }
}
