namespace LorlaVex.ASAP2.DataModel
{
    /// <summary>
    /// The values 0x00, 0x40 and 0x80 are not sequential, so a raw byte other than these has no
    /// named member.
    /// </summary>
    public enum Kwp2000FlashMode
    {
        /// <summary>
        /// Software does not do any flashback 
        /// </summary>
        NoFlashBack = 0x00,
        /// <summary>
        /// Software Flashes back on a request through IF_DATA block (Autonomous / Automated flash back mode). 
        /// By default, software does not flashback. 
        /// If this mode needs to be set it needs to be stated in IF_DATA block. 
        /// </summary>
        AutoFlashBack = 0x40,
        /// <summary>
        /// Tool flashes back 
        /// </summary>
        ToolFlashBack = 0x80,
    }
}
