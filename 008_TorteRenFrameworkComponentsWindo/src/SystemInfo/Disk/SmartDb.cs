/*
 * Resolves a disk model string to a table of SMART attribute definitions. Definitions builds the
 * full catalogue on every read: entry 0 is a generic fallback, and each later entry pairs a device
 * family with model regexes and family-specific attributes. CreateAttributeTable tests the model
 * against the families in array order and takes the first hit. It then layers the fallback
 * attributes under that family's own, keeping only those whose device type fits the family. When
 * nothing matches, it returns the fallback attributes unfiltered, labelled as SSD or HDD from the
 * caller's flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.Windows.SystemInfo.Disk
{
  /// <summary>
  /// Static lookup with no fields, so no state carries over between calls. Everything a call needs
  /// comes from rebuilding Definitions.
  /// </summary>
  public static class SmartDb
  {
    /// <summary>
    /// Ordered catalogue that CreateAttributeTable depends on in two ways. Index 0 must stay the
    /// generic entry, because it is skipped during matching and read back by index for merging and
    /// fallback. Among the other entries, order sets priority: a model matched by two families gets
    /// the earlier one. Both "SK hynix SATA SSDs" entries are checked in turn, so their pattern
    /// sets should stay disjoint or the first one silently wins.
    /// </summary>
    public static SmartData[] Definitions
    {
      // The getter has no backing field. Each read constructs a fresh array and fresh
      // dictionaries, so a caller that changes one result does not change what the next read
      // returns.
      get
      {
        // Each dictionary is filled through a collection initializer, which uses Add. A repeated
        // byte key inside one entry therefore throws ArgumentException the moment this getter
        // runs, and that breaks every lookup, not just the edited family. Each key should equal
        // the id passed first to its AttributeDefinition, because callers look attributes up by
        // key. Entries with an empty dictionary, such as the Fujitsu and Toshiba HDD ones, still
        // match by model and then receive only the filtered generic attributes.
        return new SmartData[]
        {
            new SmartData("DEFAULT", DeviceType.Both, System.Array.Empty<string>(),
                          new Dictionary<byte, AttributeDefinition>
                          {
                              { 1, new AttributeDefinition(1, "Raw_Read_Error_Rate", "Raw Read Error Rate", Format.raw48, DeviceType.Both) },
                              { 2, new AttributeDefinition(2, "Throughput_Performance", "Throughput Performance", Format.raw48, DeviceType.Both) },
                              { 3, new AttributeDefinition(3, "Spin_Up_Time", "Spin Up Time", Format.raw16_avg16, DeviceType.Both) },
                              { 4, new AttributeDefinition(4, "Start_Stop_Count", "Start/Stop Count", Format.raw48, DeviceType.Both) },
                              { 5, new AttributeDefinition(5, "Reallocated_Sector_Ct", "Reallocated Sector Count", Format.raw16_raw16, DeviceType.Both) },
                              { 6, new AttributeDefinition(6, "Read_Channel_Margin", "Read Channel Margin", Format.raw48, DeviceType.HDD) },
                              { 7, new AttributeDefinition(7, "Seek_Error_Rate", "Seek Error Rate", Format.raw48, DeviceType.HDD) },
                              { 8, new AttributeDefinition(8, "Seek_Time_Performance", "Seek Time Performance", Format.raw48, DeviceType.HDD) },
                              { 9, new AttributeDefinition(9, "Power_On_Hours", "Power-On Hours", Format.raw24_raw8, DeviceType.Both) },
                              { 10, new AttributeDefinition(10, "Spin_Retry_Count", "Spin Retry Count", Format.raw48, DeviceType.HDD) },
                              { 11, new AttributeDefinition(11, "Calibration_Retry_Count", "Calibration Retry Count", Format.raw48, DeviceType.HDD) },
                              { 12, new AttributeDefinition(12, "Power_Cycle_Count", "Power On/Off Count", Format.raw48, DeviceType.Both) },
                              { 13, new AttributeDefinition(13, "Read_Soft_Error_Rate", "Read Soft Error Rate", Format.raw48, DeviceType.Both) },
                              { 175, new AttributeDefinition(175, "Program_Fail_Count_Chip", "Program Fail Count Chip", Format.raw48, DeviceType.SSD) },
                              { 176, new AttributeDefinition(176, "Erase_Fail_Count_Chip", "Erase Fail Count Chip", Format.raw48, DeviceType.SSD) },
                              { 177, new AttributeDefinition(177, "Wear_Leveling_Count", "Wear Leveling Count", Format.raw48, DeviceType.SSD) },
                              { 178, new AttributeDefinition(178, "Used_Rsvd_Blk_Cnt_Chip", "Used Reserved Block Count Chip", Format.raw48, DeviceType.SSD) },
                              { 179, new AttributeDefinition(179, "Used_Rsvd_Blk_Cnt_Tot", "Used Reserved Block Count Total", Format.raw48, DeviceType.SSD) },
                              { 180, new AttributeDefinition(180, "Unused_Rsvd_Blk_Cnt_Tot", "Unused Reserved Block Count Total", Format.raw48, DeviceType.SSD) },
                              { 181, new AttributeDefinition(181, "Program_Fail_Cnt_Total", "Program Fail Count Total", Format.raw48, DeviceType.Both) },
                              { 182, new AttributeDefinition(182, "Erase_Fail_Count_Total", "Erase Fail Count Total", Format.raw48, DeviceType.SSD) },
                              { 183, new AttributeDefinition(183, "Runtime_Bad_Block", "Runtime Bad Block", Format.raw48, DeviceType.Both) },
                              { 184, new AttributeDefinition(184, "End_to_End_Error", "End-to-End Error", Format.raw48, DeviceType.Both) },
                              { 187, new AttributeDefinition(187, "Reported_Uncorrect", "Reported Uncorrectable", Format.raw48, DeviceType.Both) },
                              { 188, new AttributeDefinition(188, "Command_Timeout", "Command Timeout", Format.raw48, DeviceType.Both) },
                              { 189, new AttributeDefinition(189, "High_Fly_Writes", "High Fly Writes", Format.raw48, DeviceType.HDD) },
                              { 190, new AttributeDefinition(190, "Airflow_Temperature_Cel", "Airflow Temperature Celsius", Format.tempminmax, DeviceType.Both) },
                              { 191, new AttributeDefinition(191, "G_Sense_Error_Rate", "G-Sense Error Rate", Format.raw48, DeviceType.HDD) },
                              { 192, new AttributeDefinition(192, "Power-Off_Retract_Count", "Power-Off Retract Count", Format.raw48, DeviceType.Both) },
                              { 193, new AttributeDefinition(193, "Load_Cycle_Count", "Load Cycle Count", Format.raw48, DeviceType.HDD) },
                              { 194, new AttributeDefinition(194, "Temperature_Celsius", "Temperature Celsius", Format.tempminmax, DeviceType.Both) },
                              { 195, new AttributeDefinition(195, "Hardware_ECC_Recovered", "Hardware ECC Recovered", Format.raw48, DeviceType.Both) },
                              { 196, new AttributeDefinition(196, "Reallocated_Event_Count", "Reallocated Event Count", Format.raw16_raw16, DeviceType.Both) },
                              { 197, new AttributeDefinition(197, "Current_Pending_Sector", "Current Pending Sector", Format.raw48, DeviceType.Both) },
                              { 198, new AttributeDefinition(198, "Offline_Uncorrectable", "Offline Uncorrectable", Format.raw48, DeviceType.Both) },
                              { 199, new AttributeDefinition(199, "UDMA_CRC_Error_Count", "UltraDMA CRC Error Count", Format.raw48, DeviceType.Both) },
                              { 200, new AttributeDefinition(200, "Multi_Zone_Error_Rate", "Multi Zone Error Rate", Format.raw48, DeviceType.HDD) },
                              { 201, new AttributeDefinition(201, "Soft_Read_Error_Rate", "Soft Read Error Rate", Format.raw48, DeviceType.HDD) },
                              { 202, new AttributeDefinition(202, "Data_Address_Mark_Errs", "Data Address Mark Errors", Format.raw48, DeviceType.HDD) },
                              { 203, new AttributeDefinition(203, "Run_Out_Cancel", "Run Out Cancel", Format.raw48, DeviceType.Both) },
                              { 204, new AttributeDefinition(204, "Soft_ECC_Correction", "Soft ECC Correction", Format.raw48, DeviceType.Both) },
                              { 205, new AttributeDefinition(205, "Thermal_Asperity_Rate", "Thermal Asperity Rate", Format.raw48, DeviceType.Both) },
                              { 206, new AttributeDefinition(206, "Flying_Height", "Flying Height", Format.raw48, DeviceType.HDD) },
                              { 207, new AttributeDefinition(207, "Spin_High_Current", "Spin High Current", Format.raw48, DeviceType.HDD) },
                              { 208, new AttributeDefinition(208, "Spin_Buzz", "Spin Buzz", Format.raw48, DeviceType.HDD) },
                              { 209, new AttributeDefinition(209, "Offline_Seek_Performnce", "Offline Seek Performance", Format.raw48, DeviceType.HDD) },
                              { 220, new AttributeDefinition(220, "Disk_Shift", "Disk Shift", Format.raw48, DeviceType.HDD) },
                              { 221, new AttributeDefinition(221, "G_Sense_Error_Rate", "G-Sense Error Rate", Format.raw48, DeviceType.HDD) },
                              { 222, new AttributeDefinition(222, "Loaded_Hours", "Loaded Hours", Format.raw48, DeviceType.HDD) },
                              { 223, new AttributeDefinition(223, "Load_Retry_Count", "Load Retry Count", Format.raw48, DeviceType.HDD) },
                              { 224, new AttributeDefinition(224, "Load_Friction", "Load Friction", Format.raw48, DeviceType.HDD) },
                              { 225, new AttributeDefinition(225, "Load_Cycle_Count", "Load Cycle Count", Format.raw48, DeviceType.HDD) },
                              { 226, new AttributeDefinition(226, "Load_in_Time", "Load-in Time", Format.raw48, DeviceType.HDD) },
                              { 227, new AttributeDefinition(227, "Torq_amp_Count", "Torq-amp Count", Format.raw48, DeviceType.HDD) },
                              { 228, new AttributeDefinition(228, "Power_off_Retract_Count", "Power-off Retract Count", Format.raw48, DeviceType.Both) },
                              { 230, new AttributeDefinition(230, "Head_Amplitude", "Head Amplitude", Format.raw48, DeviceType.HDD) },
                              { 231, new AttributeDefinition(231, "Temperature_Celsius", "Temperature Celsius", Format.raw48, DeviceType.HDD) },
                              { 232, new AttributeDefinition(232, "Available_Reservd_Space", "Available Reserved Space", Format.raw48, DeviceType.Both) },
                              { 233, new AttributeDefinition(233, "Power_off_Retract_Count", "Power-off Retract Count", Format.raw48, DeviceType.SSD) },
                              { 240, new AttributeDefinition(240, "Head_Flying_Hours", "Head Flying Hours", Format.raw48, DeviceType.HDD) },
                              { 241, new AttributeDefinition(241, "Total_LBAs_Written", "Total LBAs Written", Format.raw48, DeviceType.Both) },
                              { 242, new AttributeDefinition(242, "Total_LBAs_Read", "Total LBAs Read", Format.raw48, DeviceType.Both) },
                              { 250, new AttributeDefinition(250, "Read_Error_Retry_Rate", "Read Error Retry Rate", Format.raw48, DeviceType.Both) },
                              { 254, new AttributeDefinition(254, "Free_Fall_Sensor", "Free Fall Sensor", Format.raw48, DeviceType.HDD) },
                          }),
            new SmartData("Toshiba HG6 Series SSD", DeviceType.SSD, new[] { "THNSNH(GCST4PAGD)?.*", @"TOSHIBA THNS[NF]J(060|128|256|512)G[BCAM8VD][SCN][TU].*" },
                          new Dictionary<byte, AttributeDefinition>
                          {
                              {167, new AttributeDefinition(167, "SSD_Protect_Mode", "SSD Protect Mode", Format.raw48, DeviceType.Both)},
                              {168, new AttributeDefinition(168, "SATA_PHY_Error_Count", "SATA PHY Error Count", Format.raw48, DeviceType.Both)},
                              {169, new AttributeDefinition(169, "Bad_Block_Count", "Bad Block Count", Format.raw48, DeviceType.Both)},
                              {173, new AttributeDefinition(173, "Erase_Count", "Erase Count-1", Format.raw48, DeviceType.Both)},
                              {174, new AttributeDefinition(174, "Erase_Count_2", "Erase Count-2", Format.raw48, DeviceType.Both)},
                              {192, new AttributeDefinition(192, "Unexpected_Power_Loss_Cnt", "Unexpected Power Loss Count", Format.raw48, DeviceType.Both)},
                              {194, new AttributeDefinition(194, "Temperature_Celsius", "Temperature Celsius", Format.tempminmax, DeviceType.Both)},
                              {241, new AttributeDefinition(241, "Host_Writes", "Host Writes", Format.raw48, DeviceType.Both)},
                              {242, new AttributeDefinition(242, "Host_Reads", "Host Reads", Format.raw48, DeviceType.Both)},
                              {243, new AttributeDefinition(243, "Refresh_Cnt", "Refresh Count", Format.raw48, DeviceType.Both)},
                          }),
            new SmartData("Transcend SSD420 Series SSD", DeviceType.SSD,
                          new[]
                          {
                              @"TSKU(60|64)G?SSD420(SDK)?",
                              @"TS((16|32|64|128|256|512)G|1T)(SSD|MSA)(230S?|370S?|420[IK]?)",
                              @"TS(16|32|64|128|512|256)GMTS4[03]0S?",
                              @"TS(120|240)GMTS420S?",
                              @"TS(128G|256G|512G|1T)SSD230S",
                              @"TS(120|240|480|960)GSSD220S",
                              @"TS(16G|32G|64G|128G|256G|512G|1T)MTS800S?",
                              @"TS(16|32|64)GMSA630",
                              @"TS(32|64|128)GPSD330",
                              @"TS(16|32|64|96|128|256)GSSD(630|360S)",
                              @"TS(128G|256G|512G|1T)ESD400K"
                          },
                          new Dictionary<byte, AttributeDefinition>
                          {
                              {9, new AttributeDefinition(9, "Reserved", "Reserved", Format.raw48, DeviceType.Both)},
                              {148, new AttributeDefinition(148, "Total_SLC_Erase_Ct", "Total SLC Erase Count", Format.raw48, DeviceType.Both)},
                              {149, new AttributeDefinition(149, "Max_SLC_Erase_Ct", "Max SLC Erase Count", Format.raw48, DeviceType.Both)},
                              {150, new AttributeDefinition(150, "Min_SLC_Erase_Ct", "Min SLC Erase Count", Format.raw48, DeviceType.Both)},
                              {151, new AttributeDefinition(151, "Average_SLC_Erase_Ct", "Average SLC Erase Count", Format.raw48, DeviceType.Both)},
                              {159, new AttributeDefinition(159, "DRAM_1_Bit_Error_Count", "DRAM_1_Bit_Error_Count", Format.raw48, DeviceType.Both)},
                              {160, new AttributeDefinition(160, "Uncorrectable_Sectors_Cnt", "Uncorrectable sectors count when read/write", Format.raw48, DeviceType.Both)},
                              {161, new AttributeDefinition(161, "Valid_Spare_Block_Cnt", "Valid Spare Block Count", Format.raw48, DeviceType.Both)},
                              {163, new AttributeDefinition(163, "Initial_Bad_Block_Count", "Initial Bad Block Count", Format.raw48, DeviceType.Both)},
                              {164, new AttributeDefinition(164, "Total_Erase_Count", "Total Erase Count", Format.raw48, DeviceType.Both)},
                              {165, new AttributeDefinition(165, "Max_Erase_Count", "Max Erase Count", Format.raw48, DeviceType.Both)},
                              {166, new AttributeDefinition(166, "Min_Erase_Count", "Min Erase Count", Format.raw48, DeviceType.Both)},
                              {167, new AttributeDefinition(167, "Average_Erase_Count", "Average_Erase_Count", Format.raw48, DeviceType.Both)},
                              {168, new AttributeDefinition(168, "Max_Erase_Count_of_Spec", "Max Erase Count of Spec", Format.raw48, DeviceType.Both)},
                              {169, new AttributeDefinition(169, "Remaining_Lifetime_Perc", "Remaining Lifetime Perc", Format.raw48, DeviceType.Both)},
                              {178, new AttributeDefinition(178, "Runtime_Invalid_Blk_Cnt", "Runtime Invalid Block Count", Format.raw48, DeviceType.Both)},
                              {196, new AttributeDefinition(196, "Reallocated_Event_Count", "Reallocated Event Count", Format.raw48, DeviceType.Both)},
                              {225, new AttributeDefinition(225, "Host_Writes_32MiB", "Host Writes 32MiB", Format.raw48, DeviceType.Both)},
                              {231, new AttributeDefinition(231, "SSD_Life_Left", "SSD Life Left", Format.raw48, DeviceType.Both)},
                              {241, new AttributeDefinition(241, "Host_Writes_32MiB", "Total LBA written 32MiB", Format.raw48, DeviceType.Both)},
                              {242, new AttributeDefinition(242, "Host_Reads_32MiB", "Total LBA read 32MiB", Format.raw48, DeviceType.Both)},
                              {245, new AttributeDefinition(245, "TLC_Writes_32MiB", "Total sector write to flash 32MiB", Format.raw48, DeviceType.Both)},
                              {246, new AttributeDefinition(246, "SLC_Writes_32MiB", "SLC Writes 32MiB", Format.raw48, DeviceType.Both)},
                              {247, new AttributeDefinition(247, "Raid_Recovery_Ct", "Raid Recovery Count", Format.raw48, DeviceType.Both)},
                              {248, new AttributeDefinition(248, "Unkn_SiliconMotion_Attr", "Unknown SiliconMotion Attr", Format.raw48, DeviceType.Both)},
                              {249, new AttributeDefinition(249, "Unkn_SiliconMotion_Attr", "Unknown SiliconMotion Attr", Format.raw48, DeviceType.Both)},
                              {251, new AttributeDefinition(251, "Unkn_SiliconMotion_Attr", "Unknown SiliconMotion Attr", Format.raw48, DeviceType.Both)},
                          }),
            new SmartData("Intel X25-E SSDs", DeviceType.SSD, new[] { "SSDSA2SH(032|064)G1.*" }, new Dictionary<byte, AttributeDefinition>
            {
                {192, new AttributeDefinition(192, "Unsafe_Shutdown_Count", "Unsafe Shutdown Count", Format.raw48, DeviceType.Both)},
                {225, new AttributeDefinition(225, "Host_Writes_32MiB", "Host Writes 32MiB", Format.raw48, DeviceType.Both)},
                {226, new AttributeDefinition(226, "Intel_Internal", "Intel Internal", Format.raw48, DeviceType.Both)},
                {227, new AttributeDefinition(227, "Intel_Internal", "Intel Internal", Format.raw48, DeviceType.Both)},
                {228, new AttributeDefinition(228, "Intel_Internal", "Intel Internal", Format.raw48, DeviceType.Both)},
            }),
            new SmartData("Intel 520 Series SSDs", DeviceType.SSD, new[] { "(INTEL)? ?SSDSC2[BC]W(060|120|180|240|480)A310", "INTEL SSDSC2[BC]W(060|120|180|240|480)A3[FL]?" }, new Dictionary<byte, AttributeDefinition>
            {
                {9, new AttributeDefinition(9, "Power_On_Hours_and_Msec", "Power-On Hours and Msec", Format.msec24hour32, DeviceType.Both)},
                {170, new AttributeDefinition(170, "Available_Reservd_Space", "Available Reserved Space", Format.raw48, DeviceType.Both)},
                {171, new AttributeDefinition(171, "Program_Fail_Count", "Program Fail Count", Format.raw48, DeviceType.Both)},
                {172, new AttributeDefinition(172, "Erase_Fail_Count", "Erase Fail Count", Format.raw48, DeviceType.Both)},
                {174, new AttributeDefinition(174, "Unexpect_Power_Loss_Ct", "Unexpected Power Loss Count", Format.raw48, DeviceType.Both)},
                {187, new AttributeDefinition(187, "Uncorrectable_Error_Cnt", "Uncorrectable Error Count", Format.raw48, DeviceType.Both)},
                {225, new AttributeDefinition(225, "Host_Writes_32MiB", "Host Writes 32MiB", Format.raw48, DeviceType.Both)},
                {226, new AttributeDefinition(226, "Workld_Media_Wear_Indic", "Workload Media Wear Indic", Format.raw48, DeviceType.Both)},
                {227, new AttributeDefinition(227, "Workld_Host_Reads_Perc", "Workload Host Reads Perc", Format.raw48, DeviceType.Both)},
                {228, new AttributeDefinition(228, "Workload_Minutes", "Workload Minutes", Format.raw48, DeviceType.Both)},
                {241, new AttributeDefinition(241, "Host_Writes_32MiB", "Host Writes 32MiB", Format.raw48, DeviceType.Both)},
                {242, new AttributeDefinition(242, "Host_Reads_32MiB", "Host Reads 32MiB", Format.raw48, DeviceType.Both)},
                {249, new AttributeDefinition(249, "NAND_Writes_1GiB", "NAND Writes 1GiB", Format.raw48, DeviceType.Both)},
            }),
            new SmartData("Advantech SQF 640|830|840|910 Series SSDs", DeviceType.SSD,
                          new[] { "SQF-S(M8|25)V4-(32|60|64)G-(BKA|([SA][BC9A][CE]))", "SQF-SM8V4-60G-BKA", "SQF-S25V4-60G-BKA" }, new Dictionary<byte, AttributeDefinition>
                          {
                              {1, new AttributeDefinition(1, "Raw_Read_Error_Rate", "Uncorrectable ECC Count", Format.raw48, DeviceType.Both)},
                              {9, new AttributeDefinition(9, "Power_On_Hours", "Power-On Hours", Format.raw48, DeviceType.Both)},
                              {14, new AttributeDefinition(14, "Device_Capacity", "Device Capacity x512B", Format.raw48, DeviceType.Both)},
                              {15, new AttributeDefinition(15, "User_Capacity", "User Capacity x512B", Format.raw48, DeviceType.Both)},
                              {16, new AttributeDefinition(16, "Initial_Spare_Blocks_Available", "Total Available Spare Block", Format.raw48, DeviceType.Both)},
                              {17, new AttributeDefinition(17, "Spare_Blocks_Remaining", "Remaining Spare Block", Format.raw48, DeviceType.Both)},
                              {100, new AttributeDefinition(100, "Total_Erase_Cnt", "Total Erase Count", Format.raw48, DeviceType.Both)},
                              {168, new AttributeDefinition(168, "SATA_PHY_Error_Cnt", "SATA PHY Error Count", Format.raw48, DeviceType.Both)},
                              {170, new AttributeDefinition(170, "Bad_Block_Cnt ", "Later Bad / Early Bad", Format.raw16_raw16, DeviceType.Both)},
                              {173, new AttributeDefinition(173, "Erase_Cnt ", "Max Erase / Avg. Erase", Format.raw16_avg16, DeviceType.Both)},
                              {174, new AttributeDefinition(174, "Unexpect_Power_Loss_Ct", "Unexpected Power Loss Count", Format.raw48, DeviceType.Both)},
                              {175, new AttributeDefinition(175, "Power_Failure_Protection_Status", "Trigger Count / Flush / Status", Format.raw8_raw8_raw32, DeviceType.Both)},
                              {192, new AttributeDefinition(192, "Unexpect_Power_Loss_Ct", "Unexpected Power Loss Count 16bit", Format.raw48, DeviceType.Both)},
                              {202, new AttributeDefinition(202, "Percentage_of_Spares_Remaining ", "Percentage of Spares Remaining ", Format.raw48, DeviceType.Both)},
                              {218, new AttributeDefinition(218, "CRC_error", "CRC error Count", Format.raw48, DeviceType.HDD)},
                              {231, new AttributeDefinition(231, "SSD_Life_Left", "SSD Life Left", Format.raw48, DeviceType.Both)},
                              {234, new AttributeDefinition(234, "Total_NAND_Read ", "Total NAND Read x512B", Format.raw48, DeviceType.Both)},
                              {235, new AttributeDefinition(235, "Total_NAND_Written ", "Total NAND Written x512B", Format.raw48, DeviceType.Both)},
                              {241, new AttributeDefinition(241, "Total_Host_Write", "Host Write x512B", Format.raw48, DeviceType.Both)},
                              {242, new AttributeDefinition(242, "Total_Host_Write", "Host Read x512B", Format.raw48, DeviceType.Both)},
                          }),
            new SmartData("SK hynix SATA SSDs", DeviceType.SSD, new[] { "SK ?hynix SC(210|300|308|311|313).*", "HFS(128|256|512)G3[29]MND-(2200|3[23]10)A", "HFS(120|250|500)G32TND-N1A2A", "HFS(128|256|512)G39TND-N210A" }, new Dictionary<byte, AttributeDefinition>
            {
                { 5, new AttributeDefinition(5, "Retired_Block_Count", "Retired Block Count", Format.raw48, DeviceType.Both) },
                { 100, new AttributeDefinition(100, "Total_Erase_Count", "Total Erase Count", Format.raw48, DeviceType.Both) },
                { 168, new AttributeDefinition(168, "Min_Erase_Count", "Min Erase Count", Format.raw48, DeviceType.Both) },
                { 169, new AttributeDefinition(169, "Max_Erase_Count", "Max Erase Count", Format.raw48, DeviceType.Both) },
                { 171, new AttributeDefinition(171, "Program_Fail_Count", "Program Fail Count", Format.raw48, DeviceType.Both) },
                { 172, new AttributeDefinition(172, "Erase_Fail_Count", "Erase Fail Count", Format.raw48, DeviceType.Both) },
                { 173, new AttributeDefinition(173, "Wear_Leveling_Count", "Wear Leveling Count", Format.raw48, DeviceType.Both) },
                { 174, new AttributeDefinition(174, "Unexpect_Power_Loss_Ct", "Unexpected Power Loss Count", Format.raw48, DeviceType.Both) },
                { 176, new AttributeDefinition(176, "Unused_Rsvd_Blk_Cnt_Tot", "Unused Reserved Block Count Total", Format.raw48, DeviceType.Both) },
                { 180, new AttributeDefinition(180, "Erase_Fail_Count", "Unused Reserved Block Count Total", Format.raw48, DeviceType.Both) },
                { 181, new AttributeDefinition(181, "Non4k_Aligned_Access", "Non4k Aligned Access", Format.raw48, DeviceType.Both) },
                { 183, new AttributeDefinition(183, "SATA_Downshift_Count", "SATA Downshift Count", Format.raw48, DeviceType.Both) },
                { 201, new AttributeDefinition(201, "Percent_Lifetime_Remain", "Percent Lifetime Remain", Format.raw48, DeviceType.Both) },
                { 212, new AttributeDefinition(212, "Phy_Error_Count", "Physical Error Count", Format.raw48, DeviceType.Both) },
                { 231, new AttributeDefinition(231, "SSD_Life_Left", "SSD Life Left", Format.raw48, DeviceType.Both) },
                { 234, new AttributeDefinition(234, "Unknown_SK_hynix_Attrib", "Unknown SK Hynix Attribute", Format.raw48, DeviceType.Both) },
                { 241, new AttributeDefinition(241, "Total_Writes_GiB", "Total Writes GiB", Format.raw48, DeviceType.Both) },
                { 242, new AttributeDefinition(242, "Total_Reads_GiB", "Total Reads GiB", Format.raw48, DeviceType.Both) },
                { 243, new AttributeDefinition(243, "Total_Media_Writes", "Total Media Writes", Format.raw48, DeviceType.Both) },
                { 250, new AttributeDefinition(250, "Read_Retry_Count", "Read Retry Count", Format.raw48, DeviceType.Both) },
                }),
            new SmartData("SK hynix SATA SSDs", DeviceType.SSD, new[] { "HFS(480|960|1T9|3T8)G3[2E]FEH-7[4A]10A" }, new Dictionary<byte, AttributeDefinition>
                          {
                                {5, new AttributeDefinition(5, "Retired_Block_Count", "Retired Block Count", Format.raw48, DeviceType.Both)},
                                {12, new AttributeDefinition(12, "Device_Power_Cycle_Cnt", "Device Power Cycle Count", Format.raw48, DeviceType.Both)},
                                {171, new AttributeDefinition(171, "Program_Fail_Count", "Program Fail Count", Format.raw48, DeviceType.Both)},
                                {172, new AttributeDefinition(172, "Erase_Fail_Count", "Erase Fail Count", Format.raw48, DeviceType.Both)},
                                {174, new AttributeDefinition(174, "Unexpect_Power_Loss_Ct", "Unexpected Power Loss Count", Format.raw48, DeviceType.Both)},
                                {175, new AttributeDefinition(175, "Program_Fail_Cnt", "Program Fail Count", Format.raw48, DeviceType.Both)},
                                {176, new AttributeDefinition(176, "Erase_Fail_Cnt", "Erase Fail Count", Format.raw48, DeviceType.Both)},
                                {177, new AttributeDefinition(177, "Endurance_Limit_Met", "Endurance Limit Met", Format.raw48, DeviceType.Both)},
                                {178, new AttributeDefinition(178, "Used_Rsrvd_Blk_Cnt_Wrst", "Used Reserved Block Count Wrst", Format.raw48, DeviceType.Both)},
                                {179, new AttributeDefinition(179, "Used_Rsrvd_Blk_Cnt_Tot", "Used Reserved Block Count Total", Format.raw48, DeviceType.Both)},
                                {180, new AttributeDefinition(180, "E2E_Error_Det_Corr_Rate", "E2E Error Det Corr Rate", Format.raw48, DeviceType.Both)},
                                {181, new AttributeDefinition(181, "Program_Fail_Cnt", "Program Fail Count", Format.raw48, DeviceType.Both)},
                                {182, new AttributeDefinition(182, "Erase_Fail_Cnt", "Erase Fail Count", Format.raw48, DeviceType.Both)},
                                {183, new AttributeDefinition(183, "SATA_Downshift_Count", "SATA Downshift Count", Format.raw48, DeviceType.Both)},
                                {195, new AttributeDefinition(195, "ECC_on_the_Fly_Rate", "ECC on the Fly Rate", Format.raw48, DeviceType.Both)},
                                {201, new AttributeDefinition(201, "Uncorr_Soft_Read_Err_Rt", "Uncorrectable Soft Read Error Rt", Format.raw48, DeviceType.Both)},
                                {204, new AttributeDefinition(204, "Soft_ECC_Correction_Rt", "Soft ECC Correction Rt", Format.raw48, DeviceType.Both)},
                                {231, new AttributeDefinition(231, "SSD_Life_Left", "SSD Life Left", Format.raw48, DeviceType.Both)},
                                {234, new AttributeDefinition(234, "Lifetime_NAND_Prg_GiB", "Lifetime NAND Prg GiB", Format.raw48, DeviceType.Both)},
                                {241, new AttributeDefinition(241, "Lifetime_Writes_GiB", "Lifetime Writes GiB", Format.raw48, DeviceType.Both)},
                                {242, new AttributeDefinition(242, "Lifetime_Reads_GiB", "Lifetime Reads GiB", Format.raw48, DeviceType.Both)},
                                {245, new AttributeDefinition(245, "SSD_Life_Left", "SSD Life Left", Format.raw48, DeviceType.Both)},
                                {250, new AttributeDefinition(250, "Read_Retry_Count", "Read Retry Count", Format.raw48, DeviceType.Both)},
                          }),
            new SmartData("Fujitsu MHZ BS", DeviceType.HDD, new[] { "(FUJITSU)? ?MHZ2(04|08)0BS.*" }, new Dictionary<byte, AttributeDefinition>()),
            new SmartData("Fujitsu MHY BS", DeviceType.HDD, new[] { "(FUJITSU)? ?MHY2(04|06|08)0BS.*" }, new Dictionary<byte, AttributeDefinition> { { 240, new AttributeDefinition(240, "Transfer_Error_Rate", "Transfer Error Rate", Format.raw48, DeviceType.Both) } }),
            new SmartData("Toshiba 2.5\" HDD MK..61GSYB", DeviceType.HDD, new[] { "(TOSHIBA)? ?MK(16|25|32|50|64|80)61GSYB" }, new Dictionary<byte, AttributeDefinition>()),
        };
      }
    }

    /// <summary>
    /// Returns the attribute table for one disk model. isSsd affects only the fallback label and
    /// the consistency warning. When a family matches, the family's own DeviceType decides which
    /// generic attributes are merged in. Regex.Match throws ArgumentNullException on a null input,
    /// so a null hddModel fails at the matching step instead of falling back.
    /// </summary>
    public static SmartData CreateAttributeTable(string hddModel, bool isSsd)
    {
      // Skip(1) keeps the generic entry out of matching. Without it, that entry would be tested
      // like any family. FirstOrDefault stops at the first family whose regex succeeds and returns
      // null when none does, and that null sends the call down the fallback branch.
      var device = Definitions.Skip(1).FirstOrDefault(data => Match(data.RegexPattern, hddModel));
      // No family matched, so the generic attributes are used as they stand, with no device-type
      // filtering.
      if (device == null)
      {
        // The unmatched model string is logged before falling back, which makes it possible to see
        // which models are missing from the catalogue.
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("No SMART information found for '" + hddModel + "'. Default table is used!");
        // Both branches wrap the same Definitions[0].Attributes dictionary and differ only in name
        // and DeviceType. Because the getter builds a new array on every read, this dictionary
        // belongs to this call alone. HDD-only generic attributes such as 7 (Seek_Error_Rate)
        // therefore stay in an SSD fallback table.
        return isSsd ? new SmartData("Default SMART SSD", DeviceType.SSD, System.Array.Empty<string>(), Definitions[0].Attributes) : new SmartData("Default SMART HDD", DeviceType.HDD, System.Array.Empty<string>(), Definitions[0].Attributes);
      }
      // Only a mismatch in one direction is logged: the caller says SSD but the matched family is
      // tagged HDD. The table is still built from the matched family, and the warning changes
      // nothing in the result.
      if (isSsd && device.DeviceType == DeviceType.HDD)
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("The SMART information found for '{0}' - {1} are not consistent with the disk type!", hddModel, device.DeviceType));
      // Copies the family's attributes into a new dictionary, so family entries are the base and
      // take precedence over generic ones with the same key. Definitions is read again below,
      // which builds yet another catalogue instance.
      var source = new Dictionary<byte, AttributeDefinition>(device.Attributes);
      // Walks the generic table to fill in any attribute ids the family does not define.
      foreach (KeyValuePair<byte, AttributeDefinition> attribute in Definitions[0].Attributes)
      {
        // A generic attribute is added only when the family lacks that id and its DeviceType flags
        // share at least one bit with the family's. Example: Toshiba HG6 (SSD) already defines
        // 194, so its own tempminmax definition stays. Generic 7 (Seek_Error_Rate, HDD) is added
        // only if HDD & SSD is not DeviceType.None. Generic 177 (SSD) is added because SSD & SSD
        // is SSD. The check reads device.Attributes rather than source, and since source starts as
        // a copy of it, both give the same answer.
        if (!device.Attributes.ContainsKey(attribute.Key) && (attribute.Value.DeviceType & device.DeviceType) != DeviceType.None)
          source[attribute.Key] = attribute.Value;
      }
      // Builds the result from the matched family entry and the merged dictionary, leaving the
      // catalogue entry itself unchanged.
      return new SmartData(device, source);
    }

    /// <summary>
    /// Thin wrapper over Regex.Match that is used as the predicate in CreateAttributeTable.
    /// </summary>
    private static bool Match(Regex regexPatterns, string hddModel)
    {
      // Regex.Match looks for a match anywhere in the input, not only at the start. A pattern
      // therefore accepts a model string that merely contains it, unless the pattern is anchored.
      // For example, "TS(16|32|64)GMSA630" succeeds on any string containing "TS32GMSA630".
      return regexPatterns.Match(hddModel).Success;
    }
  }
}
