namespace AlraLio.IntelliTraxBCP.Commands
{
  public enum EInstrType : byte
  {
    DAS_UNDEFINED_DATA_ID,
    DAS_DENSITY_DATA_ID,
    DAS_SPECTRAL_DATA_ID
  }

  public enum EDasCalStep : byte
  {
    /// <summary>
    /// Numbering starts at 1, so a zero byte matches no calibration step.
    /// </summary>
    CAL_OFFSETS = 1,
    CAL_GAIN,
    CAL_HW,
    CAL_INTEG,
    CAL_BLACK,
    CAL_WHITE
  }

  /// <summary>
  /// Bit flags; combine with OR, and DEFAULT means no option bits set.
  /// </summary>
  public enum EDasCalOption : byte
  {
    DEFAULT = 0x00,
    SKIP_CAL_SANITY_CHECK = 0x01,
    STORE_WHITE_LAMP_STRENGTHS = 0x02,
    /// <summary>
    /// Each flag takes its own bit so several options fit in one byte.
    /// </summary>
    CAL_REFLS_INCLUDED = 0x04,
  }

  public enum ERelativeToSheetEdge : byte
  {
    FIND_EDGE_REL_NCIS = 0,     // Lead edge detected relative to NCIS
    FIND_EDGE_REL_OPTICS,       // Lead edge detected relative to closest OPTICS board
    PRIOR_EDGE_REL_NCIS,        // Prior sheet edge speficied relative to NCIS
    PRIOR_EDGE_REL_OPTICS       // Prior sheet edge speficied relative to closest OPTICS board
  }

  /// <summary>
  /// Colours are separate bits; DEFAULT is RED, GREEN and BLUE together.
  /// </summary>
  public enum ENcisIllum : byte
  {
    NONE = 0,
    RED = 1,
    GREEN = 2,
    BLUE = 4,
    DEFAULT = 7,
  }

  /// <summary>
  /// Values run from 0 in declaration order, so reordering changes the byte sent.
  /// </summary>
  public enum ENcisDumpFmt : byte
  {
    TEXT,
    BINARY,
    COLOR_BAR,
    EDGE,
    RTDX
  }

  /// <summary>
  /// Codes are explicit bytes and must stay in step with the instrument's reply.
  /// </summary>
  public enum EOpticsTypeRespond : byte
  {
    UNDEFINED = 0x00,
    MEDIUM_SPOT = 0x01,
    SMALL_SPOT = 0x02,
    DP = 0x03,
    MEDIUM_SPOT_UV = 0x04,
    MEDIUM_SPOT_M1 = 0x05,
    SMALL_SPOT_M1 = 0x06,
    MEDIUM_SPOT_M3 = 0x07,
    SMALL_SPOT_M3 = 0x08

  }

  public enum EInstrOEMType : byte
  {
    OEM_TYPE_UNDEFINED = 0x00,
    OEM_TYPE_ALRALIO = 0x01,
    OEM_TYPE_BELRERO = 0x02,
  }

  public enum EDASVersion : byte
  {
    DAS_VERSION_UNDEFINED = 0x00,
    DAS_VERSION_1 = 0x01,
    DAS_VERSION_2 = 0x02
  }
}
