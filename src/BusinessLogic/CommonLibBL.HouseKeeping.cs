/*
 * Reads and writes housekeeping tables in one SQLite database: version and host details, per-menu
 * form locks, scheme and licence rows, add-on modules, letterheads, themes, mail texts, per-user
 * settings and customer lookups. Each method runs SQL through the shared helpers (Table, Scalar,
 * Execute, DataSet, or dataLibrary with a DBParameters object) and returns their result. None of
 * them stores anything on the instance. SaveSchemeData writes the scheme row before it recomputes
 * the checksum that GetCheckSumData later returns for comparison with GetCurrentCheckSum. A form
 * is locked and released through LockUnlockForm under the same machine name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region versions, host and checksums

        /// <summary>HostName (this machine) and DatabaseFile.</summary>
        public DataTable GetServerHostName()
        {
            return Table("SELECT @HostName AS HostName, file AS DatabaseFile FROM pragma_database_list WHERE name = 'main'", "HostName", Environment.MachineName);
        }

        public DataTable GetCurrentDBVersion()
        {
            // Returns no rows when Settings has no DBVersion entry.
            return Table("SELECT SettingValue AS DBVersion FROM Settings WHERE SettingName = 'DBVersion'");
        }

        /// <summary>The MinDBVersion of the highest application version listed at or below the given one.</summary>
        public DataTable GetMinDBVersion(byte applMajorVer, byte applMinorVer, byte applBuildVersion)
        {
            // SQLite compares row values left to right. With rows for 2.3.1 and 2.4.0 and
            // application 2.3.5, only 2.3.1 qualifies, and the descending sort with LIMIT 1 picks
            // it. When no row is at or below the given version, the table is empty.
            return Table("SELECT MinDBVersion FROM AppDBVersion WHERE (ApplMajorVer, ApplMinorVer, ApplBuildVer) <= (@Major, @Minor, @Build) "
                + "ORDER BY ApplMajorVer DESC, ApplMinorVer DESC, ApplBuildVer DESC LIMIT 1", "Major", applMajorVer, "Minor", applMinorVer, "Build", applBuildVersion);
        }

        /// <summary>SHA-256 (hex) over the scheme rows as stored now.</summary>
        public string GetCurrentCheckSum()
        {
            // Ordering by SchemeID makes the text, and so the hash, independent of storage order.
            // Fields are joined with '|' and rows with a newline, and a DBNull field becomes an
            // empty string. Changing the column list or the separators makes the stored CheckSum
            // stop matching until the scheme rows are saved again.
            string data = string.Join("\n", Table("SELECT SchemeID, ScheInfo, OtheInfo, LicenseType FROM SchemeMaster ORDER BY SchemeID").AsEnumerable()
                .Select(row => string.Join("|", row.ItemArray)));
            // Convert.ToHexString gives 64 upper-case hex characters for the 32-byte hash. The
            // stored value comes from this same method in SaveSchemeData, so both sides use the
            // same form.
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(data)));
        }

        /// <summary>The checksum stored when the scheme rows were last saved.</summary>
        public string GetCheckSumData()
        {
            return Setting("CheckSum");
        }

        #endregion

        #region form locks

        public string GetFormLocked(int menuID)
        {
            // Gives the machine holding the menu's lock, or an empty string when there is no lock
            // row, since Convert.ToString turns null into "".
            return Convert.ToString(Scalar("SELECT MachName FROM FormLock WHERE MenuID = @MenuID", "MenuID", menuID));
        }

        public void LockUnlockForm(int menuID, string machName, bool lockUnLock)
        {
            // Locking uses INSERT OR IGNORE: when the new row conflicts under the table's
            // constraints, the existing holder keeps the lock and no error is raised. Unlocking
            // deletes only the row carrying the caller's machine name. LockedOn is local time.
            Execute(lockUnLock ? "INSERT OR IGNORE INTO FormLock (MenuID, MachName, LockedOn) VALUES (@MenuID, @MachName, datetime('now', 'localtime'))"
                : "DELETE FROM FormLock WHERE MenuID = @MenuID AND MachName = @MachName", "MenuID", menuID, "MachName", machName);
        }

        public DataRow GetLockFormDetails(int menuID)
        {
            // Null when the menu has no lock row, the same empty-result case that SaveSchemeData
            // tests with GetSchemeData.
            return FirstRow(Table("SELECT * FROM FormLock WHERE MenuID = @MenuID", "MenuID", menuID));
        }

        /// <summary>MenuID, MachName: true when another machine holds the menu's lock.</summary>
        public bool IsLockedDWTDataUpdateMode(DBParameters parameters)
        {
            // Counts locks on the menu whose MachName differs from the caller's, so a lock the
            // caller holds itself reads as false. parameters must carry both MenuID and MachName.
            return Convert.ToInt64(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM FormLock WHERE MenuID = @MenuID AND MachName <> @MachName", parameters)) > 0;
        }

        #endregion

        #region licence and scheme records

        public DataRow GetSchemeData(int schemeId)
        {
            return FirstRow(Table("SELECT * FROM SchemeMaster WHERE SchemeID = @SchemeID", "SchemeID", schemeId));
        }

        public DataRow GetSchemeData(string scheInfo)
        {
            return FirstRow(Table("SELECT * FROM SchemeMaster WHERE ScheInfo = @ScheInfo", "ScheInfo", scheInfo));
        }

        /// <summary>Adds or updates the scheme row of scheInfo and stores the new checksum.</summary>
        public void SaveSchemeData(string scheInfo, string otheInfo, LicenseType licenseType)
        {
            // The lookup by ScheInfo chooses between insert and update, so ScheInfo acts as the
            // key here. SchemeID is left to the database on insert.
            Execute(GetSchemeData(scheInfo) == null ? "INSERT INTO SchemeMaster (ScheInfo, OtheInfo, LicenseType) VALUES (@ScheInfo, @OtheInfo, @LicenseType)"
                : "UPDATE SchemeMaster SET OtheInfo = @OtheInfo, LicenseType = @LicenseType WHERE ScheInfo = @ScheInfo", "ScheInfo", scheInfo, "OtheInfo", otheInfo, "LicenseType", licenseType);
            // Runs after the scheme write so the hash covers the new or changed row. If the first
            // Execute throws, the stored checksum stays as it was.
            Execute("INSERT OR REPLACE INTO Settings (SettingName, SettingValue) VALUES ('CheckSum', @CheckSum)", "CheckSum", GetCurrentCheckSum());
        }

        /// <summary>The company's details with the serial code and licence key, AES-encrypted with a key made from encryptkeyForCustomerInfo (IV first), base64.</summary>
        public string GetCustomerInfo(string encryptkeyForCustomerInfo, string serialCode, string licenceKey)
        {
            // Only one company row is used; LIMIT 1 has no ORDER BY, so which row is taken is not
            // fixed when there are several.
            DataRow company = FirstRow(Table("SELECT CompanyName, Address, City, Phone, Email FROM CompanyMaster LIMIT 1"));
            // With no company row, five null fields are used, so the text is five empty fields
            // followed by the serial code and licence key, e.g. "|||||S1|K1".
            string info = string.Join("|", (company == null ? new object[5] : company.ItemArray).Concat(new[] { serialCode, licenceKey }));
            using (Aes aes = Aes.Create())
            {
                // The key is the 32-byte SHA-256 of the passphrase, so AES runs with a 256-bit
                // key. Any passphrase length works, and the same passphrase always gives the same
                // key.
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(encryptkeyForCustomerInfo));
                // Aes.Create supplies a fresh random IV and EncryptCbc pads with PKCS7 by default,
                // so the same text encrypts differently on each call.
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(info), aes.IV);
                // The 16-byte IV comes before the cipher text. A reader takes the first 16 decoded
                // bytes as the IV and decrypts the rest in CBC mode.
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public string[] GetLicenceKeySerialCode()
        {
            return LicenceKeySerialCode("VMGold");
        }

        protected string[] LicenceKeySerialCode(string application)
        {
            DataRow licence = FirstRow(Table("SELECT LicenceKey, SerialCode FROM LicenceRegister WHERE ApplicationName = @ApplicationName", "ApplicationName", application));
            // Index 0 is the licence key and index 1 the serial code, the reverse of
            // GetCustomerInfo's parameter order. With no register row, both are empty strings.
            return licence == null ? new[] { "", "" } : new[] { Convert.ToString(licence["LicenceKey"]), Convert.ToString(licence["SerialCode"]) };
        }

        public DataTable GetMFWELicenseRegister()
        {
            return Table("SELECT * FROM LicenceRegister ORDER BY ApplicationName");
        }

        public string GetAddonMenu()
        {
            return AddonMenus(null);
        }

        public string GetAddonMenu(bool isInstalled)
        {
            return AddonMenus(isInstalled);
        }

        /// <summary>The add-on menu names, comma-joined: all, or those installed or not.</summary>
        string AddonMenus(bool? isInstalled)
        {
            // A null isInstalled makes '@IsInstalled IS NULL' true, so every add-on is listed;
            // true or false filters on IsInstalled. The names are comma-joined in MenuID order,
            // and the result is an empty string when none match.
            return string.Join(",", Table("SELECT MenuName FROM MenuMaster WHERE IsAddon = 1 AND (@IsInstalled IS NULL OR IsInstalled = @IsInstalled) ORDER BY MenuID",
                "IsInstalled", isInstalled).AsEnumerable().Select(row => row["MenuName"]));
        }

        /// <summary>ModuleID (0 = all).</summary>
        public DataSet AddonModulesGet(DBParameters param)
        {
            // ModuleID 0 matches every row through '@ModuleID = 0'; any other value returns that
            // module only.
            return dataLibrary.ExecuteDataSet("SELECT * FROM AddonModule WHERE @ModuleID = 0 OR ModuleID = @ModuleID ORDER BY ModuleID", param);
        }

        /// <summary>Rows: ModuleID, TrialStart, TrialEnd.</summary>
        public bool AddonTrialModuleSave(DataTable dtAddon)
        {
            // Each row supplies TrialStart, TrialEnd and ModuleID for one UPDATE. Returns true
            // when at least one module changed and false for an empty table.
            return EachRow(dtAddon, "UPDATE AddonModule SET IsTrial = 1, TrialStart = @TrialStart, TrialEnd = @TrialEnd WHERE ModuleID = @ModuleID");
        }

        public DataSet GetSubscriptionDetails(int IFAID)
        {
            return DataSet("SELECT * FROM Subscription WHERE IFAID = @IFAID ORDER BY StartDate", "IFAID", IFAID);
        }

        /// <summary>IFAID, PlanName, RenewedOn, Amount.</summary>
        public void SaveFOIFAAppReneLog(DBParameters parameters)
        {
            dataLibrary.ExecuteNonQuery("INSERT INTO IFAAppRenewalLog (IFAID, PlanName, RenewedOn, Amount) VALUES (@IFAID, @PlanName, @RenewedOn, @Amount)", parameters);
        }

        #endregion

        #region letterheads and themes

        public DataTable GetLetterHead()
        {
            // Reads only the UserID 0 rows; per-user rows are read by GetLetterHead_Subbroker.
            return Table("SELECT * FROM LetterHead WHERE UserID = 0");
        }

        public DataTable GetLetterHead_Subbroker(int UserID, string Type)
        {
            return Table("SELECT * FROM LetterHead WHERE UserID = @UserID AND Type = @Type", "UserID", UserID, "Type", Type);
        }

        public DataSet GetTheme()
        {
            return DataSet("SELECT * FROM ThemeMaster ORDER BY ThemeID");
        }

        /// <summary>Rows: ThemeMaster columns.</summary>
        public bool SaveTheme(DataTable themeTable)
        {
            return SaveRows("ThemeMaster", themeTable);
        }

        public DataTable GetThemeMasterData(int ID)
        {
            // ID 0 returns every theme; otherwise only that ThemeID.
            return Table("SELECT * FROM ThemeMaster WHERE @ID = 0 OR ThemeID = @ID ORDER BY ThemeID", "ID", ID);
        }

        #endregion

        #region mail texts and alerts

        /// <summary>MailType, UserID.</summary>
        public DataSet GetMailText(DBParameters parameters)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM MailText WHERE MailType = @MailType AND UserID = @UserID", parameters);
        }

        /// <summary>MailType, UserID, Subject, Body.</summary>
        public void SaveMailText(DBParameters parameters)
        {
            // SQLite needs a unique key over (MailType, UserID) for this ON CONFLICT target, so
            // saving the same pair again replaces Subject and Body in place.
            dataLibrary.ExecuteNonQuery("INSERT INTO MailText (MailType, UserID, Subject, Body) VALUES (@MailType, @UserID, @Subject, @Body) "
                + "ON CONFLICT (MailType, UserID) DO UPDATE SET Subject = excluded.Subject, Body = excluded.Body", parameters);
        }

        /// <summary>UserID: the intimation mail text.</summary>
        public DataSet GetIntimationMailText(DBParameters parameters)
        {
            // Writes MailType into the caller's own parameters object, so any MailType the caller
            // passed is overwritten and stays "Intimation" after the call.
            parameters["MailType"] = "Intimation";
            return GetMailText(parameters);
        }

        /// <summary>UserID: the service-request mail text.</summary>
        public DataSet GetSerRequMailText(DBParameters parameters)
        {
            // Same pattern as the intimation text, with MailType "ServiceRequest" left in the
            // caller's object.
            parameters["MailType"] = "ServiceRequest";
            return GetMailText(parameters);
        }

        public DataTable GetMultipleEmailIDForMail(int UserID)
        {
            return Table("SELECT EmailID FROM UserEmail WHERE UserID = @UserID ORDER BY EmailID", "UserID", UserID);
        }

        /// <summary>The SMS and e-mail credits at or under their alert level.</summary>
        public DataSet SMSEmailExhaustAlert()
        {
            // Credits exactly at their alert level are included, since the test is <=.
            return DataSet("SELECT CreditType, Balance, AlertLevel FROM MessageCredit WHERE Balance <= AlertLevel ORDER BY CreditType");
        }

        #endregion

        #region user settings and report options

        /// <summary>UserID, ReminderDate.</summary>
        public bool UpdateNewModulesReminderDate(DBParameters param)
        {
            return SetUserSetting("NewModulesReminderDate", param["UserID"], param["ReminderDate"]);
        }

        /// <summary>UserID, IsAccepted.</summary>
        public bool UpdatePrivacyPolicyStatus(DBParameters param)
        {
            return SetUserSetting("PrivacyPolicyAccepted", param["UserID"], param["IsAccepted"]);
        }

        public bool UpdateGoogleDriveConfigured(bool isGDriveConfigured, int UserID)
        {
            return SetUserSetting("GoogleDriveConfigured", UserID, isGDriveConfigured);
        }

        bool SetUserSetting(string column, object userID, object value)
        {
            // Column names cannot be SQL parameters, so the column is written into the text; the
            // three callers here pass fixed names. The upsert keyed on UserID creates the user's
            // row on first use and otherwise changes only this one column. Returns true when a row
            // was written.
            return Execute("INSERT INTO UserSettings (UserID, " + column + ") VALUES (@UserID, @Value) ON CONFLICT (UserID) DO UPDATE SET " + column + " = excluded." + column,
                "UserID", userID, "Value", value) > 0;
        }

        /// <summary>IFAID: the versions the IFA has not yet viewed.</summary>
        public DataTable GetUpdatedVersionDetails(DBParameters parameters)
        {
            // A version stays unseen until VersionView has a row for this IFA and that VersionID.
            // Results come oldest release first.
            return dataLibrary.ExecuteDataTable("SELECT * FROM VersionUpdate WHERE VersionID NOT IN (SELECT VersionID FROM VersionView WHERE IFAID = @IFAID) ORDER BY ReleaseDate", parameters);
        }

        public bool UpdateVersionViewStatus(int IFAID)
        {
            // Marks every listed version as viewed in one statement. Rows that conflict with
            // existing ones are skipped by OR IGNORE, so true means at least one new view row was
            // added.
            return Execute("INSERT OR IGNORE INTO VersionView (IFAID, VersionID, ViewedOn) SELECT @IFAID, VersionID, datetime('now', 'localtime') FROM VersionUpdate", "IFAID", IFAID) > 0;
        }

        public DataTable GetReportOptions(int MenuID)
        {
            return Table("SELECT * FROM ReportOption WHERE MenuID = @MenuID ORDER BY OptionName", "MenuID", MenuID);
        }

        /// <summary>Rows: MenuID, OptionName, OptionValue.</summary>
        public bool SaveReportOptions(DataTable dtRepoOptions)
        {
            return SaveRows("ReportOption", dtRepoOptions);
        }

        /// <summary>AMCID (0 = all): the AMCs, the AMC's funds and the groups, one table each.</summary>
        public DataSet GetCommonFilterData(DBParameters param)
        {
            // The three statements give three tables in order: all AMCs, the funds filtered by
            // AMCID (0 = all), and all groups. Only the fund list uses the parameter.
            return dataLibrary.ExecuteDataSet("SELECT AMCID, AMCName FROM AMCMaster ORDER BY AMCName; SELECT FundID, FundName, AMCID FROM FundMaster WHERE @AMCID = 0 OR AMCID = @AMCID ORDER BY FundName; "
                + "SELECT GrouID, GroupName FROM GroupMaster ORDER BY GroupName", param);
        }

        #endregion

        #region customers and groups

        public DataTable GetProductCategory(int productId)
        {
            return Table("SELECT c.* FROM ProductCategory c JOIN ProductMaster p ON p.ProdCateID = c.ProdCateID WHERE p.ProdID = @ProdID", "ProdID", productId);
        }

        /// <summary>dvGroups: GrouID; dvMembers: MembID. The members of the groups and the members, once each.</summary>
        public DataTable GetGroupMembersTable(DataView dvGroups, DataView dvMembers)
        {
            // InList adds the parameters for both lists to pairs, and the combined array goes to
            // Table once.
            List<object> pairs = new List<object>();
            // The single query ORs the two conditions, so a member in a listed group who is also
            // listed by MembID comes back only once.
            return Table("SELECT * FROM MemberMaster WHERE GrouID IN (" + InList("GrouID", ColumnValues(dvGroups, "GrouID"), pairs) + ") OR MembID IN ("
                + InList("MembID", ColumnValues(dvMembers, "MembID"), pairs) + ") ORDER BY GrouID, MembID", pairs.ToArray());
        }

        public DataTable GetGroupHeadData(int GrouID)
        {
            return Table("SELECT g.GroupCode, g.GroupName, m.* FROM GroupMaster g JOIN MemberMaster m ON m.MembID = g.HeadMembID WHERE g.GrouID = @GrouID", "GrouID", GrouID);
        }

        public DataTable GetCityStateDeta(int Pincode)
        {
            return Table("SELECT City, State FROM PinCodeMaster WHERE PinCode = @PinCode", "PinCode", Pincode);
        }

        /// <summary>Type "IFSC": the branch of that code; any other: the branches of cities starting with SearchText.</summary>
        public DataSet GetIFSCCityData(string Type, string SearchText)
        {
            // Type is compared exactly with "IFSC"; any other value, including "ifsc" or null,
            // runs the city search. There SQLite's || appends '%', so "Pun" matches cities
            // starting with Pun.
            return DataSet("SELECT * FROM IFSCMaster WHERE " + (Type == "IFSC" ? "IFSC = @Search" : "City LIKE @Search || '%'") + " ORDER BY City, BankName", "Search", SearchText);
        }

        /// <summary>The PDF passwords of the group's members (MembID 0) or of one member.</summary>
        public DataTable GetPDFPassword(int GrouID, int MembID)
        {
            // MembID 0 returns every member of the group; otherwise only that member, and only if
            // it belongs to the group.
            return Table("SELECT MembID, PDFPassword FROM MemberMaster WHERE GrouID = @GrouID AND (@MembID = 0 OR MembID = @MembID)", "GrouID", GrouID, "MembID", MembID);
        }

        public bool IsMembBSERegistrar(int membID)
        {
            // A missing member gives a null scalar, which ?? turns into 0, so the result is false.
            // Only a stored 1 counts as true.
            return Convert.ToInt32(Scalar("SELECT IsBSERegistrar FROM MemberMaster WHERE MembID = @MembID", "MembID", membID) ?? 0) == 1;
        }

        #endregion
    }
}
