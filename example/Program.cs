/*
 * Opens vmgold.db in the working folder, runs the bundled schema script on it, then hands the one
 * DataLib to three bridge objects. With them it saves and reads back the SMS add-on licence,
 * checks two licences, prints premium dates for a quarterly policy and works out a SIP start date.
 */
using System;
using System.Data;
using System.IO;

using Bralerio.AppServices.MediatorBridge.VMGold.MF;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

namespace VMGold.Example
{
    /// <summary>
    /// Makes vmgold.db in the current folder, lays the schema and calls a few bridges.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The database path follows the working folder, but the schema script is found under
            // the build output folder, so the two can sit in different places.
            DataLib dataLib = new DataLib("Data Source=" + Path.Combine(Directory.GetCurrentDirectory(), "vmgold.db"));
            // The whole schema script goes through as one command with no parameters, and it runs
            // on every start against whatever vmgold.db already holds.
            dataLib.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "VMGold.sql")), null);

            AddonLicenseTypeBridgeMI addonBridge = new AddonLicenseTypeBridgeMI(dataLib);
            Console.WriteLine("SMS licence saved: " + addonBridge.SaveAddonLicenseInfo("SMS", "SMS pack", "2024-03-31"));
            // The key "SMS" saved just above is the same text that AddonLicenseType.SMS gives from
            // ToString.
            DataRow licence = addonBridge.GetAddonLicenseInfo(AddonLicenseType.SMS);
            Console.WriteLine("SMS licence: " + licence["ScheDeta"] + ", valid up to " + licence["NAVUpto"]);
            // A new AddonLicenseTypeBridge is made for each check, and every one shares the same
            // DataLib.
            Console.WriteLine("SMS licence valid: " + new AddonLicenseTypeBridge(dataLib).IsAddonLicenseValid(AddonLicenseType.SMS));
            Console.WriteLine("Portfolio licence valid: " + new AddonLicenseTypeBridge(dataLib).IsAddonLicenseValid(AddonLicenseType.Portfolio));

            CalculatorBridgeMI calculator = new CalculatorBridgeMI(dataLib);
            DateTime commDate = new DateTime(2024, 1, 31);
            Console.WriteLine("Quarterly policy from 31 Jan 2024, 10-year premium term: premiums end " + calculator.GetPremEndDate(commDate, 10).ToString("yyyy-MM-dd")
                + ", last premium " + calculator.GetLastPremPayDate(commDate, "Q", 10).ToString("yyyy-MM-dd") + ", paid in " + calculator.GetPremMonthString(commDate, "Q"));

            CommonLibBridge commonLib = new CommonLibBridge(dataLib);
            // Day 31 falls past the end of February 2024, which has 29 days.
            Console.WriteLine("Monthly SIP on day 31 planned from 10 Feb 2024 starts " + commonLib.GetSIPStartDate(new DateTime(2024, 2, 10), 31, 'M').ToString("yyyy-MM-dd"));
            Console.WriteLine("Add-on menus not installed: " + commonLib.GetAddonMenu(false));
        }
    }
}
