/*
 * Lists the channel bandwidth choices of the Preset Profile key, ordered from 1.25 MHz up to 28
 * MHz.
 */
namespace Agilent.SA.FixWimaxApplication
{
    /// <summary>
    /// The channel bandwidth profiles of the Preset Profile key.
    /// </summary>
    public enum Enum_CFWiMAX_Mode_PresetProfile
    {
        /// <summary>
        /// No member sets an explicit value, so each takes its declaration position: 1.25 MHz is 0
        /// and 28 MHz is 18, and inserting or reordering members shifts every later number.
        /// </summary>
        Enum_CFWiMAX_Mode_PresetProfile_1_25MHz,
        Enum_CFWiMAX_Mode_PresetProfile_1_50MHz,
        Enum_CFWiMAX_Mode_PresetProfile_1_75MHz,
        Enum_CFWiMAX_Mode_PresetProfile_2_5MHz,
        Enum_CFWiMAX_Mode_PresetProfile_2_75MHz,
        Enum_CFWiMAX_Mode_PresetProfile_3MHz,
        Enum_CFWiMAX_Mode_PresetProfile_3_5MHz,
        Enum_CFWiMAX_Mode_PresetProfile_5MHz,
        Enum_CFWiMAX_Mode_PresetProfile_5_5MHz,
        Enum_CFWiMAX_Mode_PresetProfile_6MHz,
        Enum_CFWiMAX_Mode_PresetProfile_7MHz,
        Enum_CFWiMAX_Mode_PresetProfile_10MHz,
        Enum_CFWiMAX_Mode_PresetProfile_11MHz,
        Enum_CFWiMAX_Mode_PresetProfile_12MHz,
        Enum_CFWiMAX_Mode_PresetProfile_14MHz,
        Enum_CFWiMAX_Mode_PresetProfile_15MHz,
        Enum_CFWiMAX_Mode_PresetProfile_20MHz,
        Enum_CFWiMAX_Mode_PresetProfile_24MHz,
        Enum_CFWiMAX_Mode_PresetProfile_28MHz
    }
}
