// ReSharper disable StringLiteralTypo
namespace TorteRen.Framework.Components.KSS;

public static partial class EtherCatDataBase
{
    /// <summary>
    /// Backed by uint so every 32-bit code keeps its unsigned value when cast to or from a raw
    /// number. No two members share a value, so ToString and Enum.GetName return a single name for
    /// each listed code. A raw value not listed here still casts without error, but Enum.IsDefined
    /// returns false for it and ToString gives the number instead of a name.
    /// </summary>
    public enum EcProductCode : uint
    {
        /// <summary>
        /// Zero is the enum's default value, so an unassigned or zero-initialized code reads as
        /// None rather than as any listed code.
        /// </summary>
        None = 0,
        /// <summary>
        /// This is the only member whose upper 16 bits are non-zero; every other code fits in the
        /// low 16 bits.
        /// </summary>
        beck_EK1101 = 0x044D_2C52,
        /// <summary>
        /// The members are not in numeric order, which does not matter for lookups. A new code has
        /// to avoid every value already used here to keep each name unique.
        /// </summary>
        kr_cib = 0x0000_0001,
        kr_cib_sr = 0x0000_0003,
        kr_pds = 0x0000_0012,
        kr_pds1 = 0x0000_0013,
        kr_rdc3 = 0x0000_0030,
        kr_micro_rdc3 = 0x0000_0031,
        kr_emd = 0x0000_0032,
        kr_cibsion = 0x0000_0101,
        kr_cib_sr_sion = 0x0000_0103,
        kr_kpp0 = 0x0000_0050,
        kr_kpp1 = 0x0000_0051,
        kr_kpp2 = 0x0000_0052,
        kr_ksp = 0x0000_0053,
        kr_kcp = 0x0000_0140,
        kr_kcp_pro = 0x0000_0240,
        kr_sib_std = 0x0000_0121,
        kr_sib_ext = 0x0000_0122,
        kr_bridge_prim = 0x0000_0070,
        kr_bridge_sec = 0x0000_0071,
        kr_sionkpp = 0x0000_0110,
        kr_sionksp = 0x0000_0111,
        kr_em8905_1001 = 0x0000_0060,
        kr_em8905_1002 = 0x0000_0061,
        kr_ksp_300 = 0x0000_0080,
        kr_KPP_sr = 0x0000_003D,
        kr_KSP_sr = 0x0000_003C,
        kr_KPP_sr_ssr = 0x0000_003E,
        kr_iob_16_16b = 0x0000_0007,
        kr_kpp3 = 0x0000_0054,
        kr_mam_light_Beta = 0x0000_0005,
        kr_medienflansch = 0x0000_0006,
        kr_mft = 0x0000_0201,
        kr_ifb = 0x0000_0009,
        kr_trd = 0x0000_0004,
        kr_kmp_panel = 0x0000_0008,
        kr_commander = 0x0000_000A,
        kr_ifb_safe_krc5 = 0x0000_0221,
        kr_ifb_safe_ext_krc5 = 0x0000_0222,
        kr_ifb_safe = 0x0000_0300,
        kr_ifb_safe_ext = 0x0000_0301,
        kr_pmb = 0x0000_0002,
        kr_tpc = 0x0000_002F,
        kr_emd_emt = 0x0000_0033,
        kr_ksp_kmp400 = 0x0000_003F,
        kr_kcp_40 = 0x0000_0040,
        kr_kgd = 0x0000_0041,
        kr_youbot_845 = 0x0000_0065,
        kr_youbot_843 = 0x0000_0066,
        kr_youbot_841 = 0x0000_006F,
        kr_ksp_300_dummy = 0x0000_007E,
        kr_ksp_600_dummy = 0x0000_007F,
        kr_ksp_600_6m = 0x0000_0081,
        kr_ksp_600_7m = 0x0000_0082,
        kr_ksp_600_6l = 0x0000_0083,
        kr_ksp_600_7l = 0x0000_0084,
        kr_ksp_600_3l = 0x0000_0085,
        kr_ksp_600_6s = 0x0000_0086,
        kr_ksp_600_7s = 0x0000_0087,
        kr_mam_gen = 0x0000_0200,
        kr_mam_ext_trd = 0x0000_0202,
        kr_mam_ext_ele = 0x0000_0203,
        kr_mam_ext_ele_trd = 0x0000_0204,
        /// <summary>
        /// This group and the member below are the only values above 0x0301.
        /// </summary>
        kr_6d_kms = 0x0000_2100,
        kr_3d_kms = 0x0000_2101,
        kr_1d_kms = 0x0000_2102,
        kr_forttran_sg75_8 = 0x0000_2103,
        sig_vbk121k = 0x0000_04B4
    }
}
