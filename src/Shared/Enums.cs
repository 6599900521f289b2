/*
 * Enumerations shared across the application; their members carry implicit values from 0 in
 * declared order, and DataLib stores those numbers.
 */
namespace Bralerio.Shared.VMGold
{
    public enum AddonLicenseType
    {
        SMS,
        Portfolio,
        CustomerLogin
    }

    public enum LicenseType
    {
        Demo,
        Licensed
    }
}

namespace Bralerio.Shared.VMGold.MF
{
    public enum XIRRType
    {
        Group,
        Member
    }

    public enum MFTransaction
    {
        Inward,
        Outward,
        Switch
    }
}
