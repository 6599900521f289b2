/*
 * Serves the mobile and web side: maps an IFA to its database names and keys, records mobile
 * requests and their processing, and stores client and adviser device IDs. It also saves and
 * reports usage logs, and handles statement requests, KYC settings and registrar logins. Reads go
 * straight through Table, Scalar or dataLibrary with a DBParameters object. Writes that return
 * data read back what they wrote, as in UpdateDateMo and SaveEkycDetails. SaveMobileData stores a
 * request with its pending process row, UpdateDateMo later closes it, and GetLastRequestData and
 * GetLastRequestProcessData read the latest of each.
 */
using System;
using System.Data;

using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BusinessLogic.VMGold.MF
{
    public partial class CommonLibBL
    {
        #region IFA registry

        public DataTable GetIFADBName(int ifaID)
        {
            // IFAMaster holds three database names per IFA: DBName here, and LoginDBName and
            // MobileDBName below. The reverse lookups use the column that matches the name given.
            return Table("SELECT DBName FROM IFAMaster WHERE IFAID = @IFAID", "IFAID", ifaID);
        }

        public string GetIFADBName(string emaiID)
        {
            // An unknown email gives an empty string, since Convert.ToString turns a null scalar
            // into "".
            return Convert.ToString(Scalar("SELECT DBName FROM IFAMaster WHERE Email = @Email", "Email", emaiID));
        }

        public DataTable GetIFAID(string ifaDbName)
        {
            return Table("SELECT IFAID FROM IFAMaster WHERE DBName = @DBName", "DBName", ifaDbName);
        }

        public DataTable GetLoginIFADBName(int ifaID)
        {
            return Table("SELECT LoginDBName FROM IFAMaster WHERE IFAID = @IFAID", "IFAID", ifaID);
        }

        public DataTable GetLoginIFAID(string ifaDbName)
        {
            return Table("SELECT IFAID FROM IFAMaster WHERE LoginDBName = @DBName", "DBName", ifaDbName);
        }

        public string GetIFADBNameForMobile(int IFAID)
        {
            return Convert.ToString(Scalar("SELECT MobileDBName FROM IFAMaster WHERE IFAID = @IFAID", "IFAID", IFAID));
        }

        public string GetDBKey(int IFAID, string IFAEmail)
        {
            // IFAID and email must match the same row; otherwise the result is an empty string.
            return Convert.ToString(Scalar("SELECT DBKey FROM IFAMaster WHERE IFAID = @IFAID AND Email = @Email", "IFAID", IFAID, "Email", IFAEmail));
        }

        /// <summary>Email: the IFA registered with it.</summary>
        public DataSet GetIFAIsRegistered(DBParameters parameters)
        {
            return dataLibrary.ExecuteDataSet("SELECT IFAID, Email, DBName FROM IFAMaster WHERE Email = @Email", parameters);
        }

        #endregion

        #region mobile requests and app data

        /// <summary>Stores a mobile request of the IFA on its mobile database, with its pending process row.</summary>
        public bool SaveMobileData(int ifaID)
        {
            // The first INSERT copies the IFA's MobileDBName into DBUsed and adds nothing for an
            // unknown IFAID. changes() then reflects that insert, so the process row is written
            // only when a request was. last_insert_rowid() gives it the new request's RequID, with
            // IsDone 0.
            return Execute("INSERT INTO MobileRequest (IFAID, DBUsed, RequestedOn) SELECT IFAID, MobileDBName, datetime('now', 'localtime') FROM IFAMaster WHERE IFAID = @IFAID; "
                + "INSERT INTO MobileRequestProcess (RequID, IFAID, IsDone) SELECT last_insert_rowid(), @IFAID, 0 WHERE changes() > 0", "IFAID", ifaID) > 0;
        }

        public DataTable GetMobileData(int ifaID)
        {
            return Table("SELECT * FROM MobileRequest WHERE IFAID = @IFAID ORDER BY RequID", "IFAID", ifaID);
        }

        public DataTable UpdateDateMo(int requProcID)
        {
            // The update runs first, so the row read back already shows IsDone 1 and ProcessedOn.
            // An unknown RequProcID changes nothing and returns an empty table.
            Execute("UPDATE MobileRequestProcess SET IsDone = 1, ProcessedOn = datetime('now', 'localtime') WHERE RequProcID = @ID", "ID", requProcID);
            return Table("SELECT * FROM MobileRequestProcess WHERE RequProcID = @ID", "ID", requProcID);
        }

        public DataTable GetLastRequestData(int ifaID)
        {
            // The highest RequID is taken as the latest request; the table is empty when the IFA
            // has none.
            return Table("SELECT * FROM MobileRequest WHERE IFAID = @IFAID ORDER BY RequID DESC LIMIT 1", "IFAID", ifaID);
        }

        public DataTable GetLastRequestProcessData(int ifaID)
        {
            return Table("SELECT * FROM MobileRequestProcess WHERE IFAID = @IFAID ORDER BY RequProcID DESC LIMIT 1", "IFAID", ifaID);
        }

        public string GetPasswordForMobile(int GroupID, string DBUsed)
        {
            // Empty string when no user matches both the group and the database.
            return Convert.ToString(Scalar("SELECT Password FROM MobileUser WHERE GrouID = @GrouID AND DBUsed = @DBUsed", "GrouID", GroupID, "DBUsed", DBUsed));
        }

        public DataTable GetMobileInvite(int GroupID, string DBUsed)
        {
            return Table("SELECT u.*, g.GroupName FROM MobileUser u JOIN GroupMaster g ON g.GrouID = u.GrouID WHERE u.GrouID = @GrouID AND u.DBUsed = @DBUsed", "GrouID", GroupID, "DBUsed", DBUsed);
        }

        public string GetMobilesmsLogo(int ID, string DBUsed)
        {
            return Convert.ToString(Scalar("SELECT LogoData FROM MobileLogo WHERE LogoID = @ID AND DBUsed = @DBUsed", "ID", ID, "DBUsed", DBUsed));
        }

        public string GetMobilesmsLogoName(int ID, string DBUsed)
        {
            return Convert.ToString(Scalar("SELECT LogoName FROM MobileLogo WHERE LogoID = @ID AND DBUsed = @DBUsed", "ID", ID, "DBUsed", DBUsed));
        }

        public DataTable GetGroupheadDetailsForApp(int GrouID)
        {
            return Table("SELECT g.GrouID, g.GroupName, m.MembID, m.MembName, m.Email, m.Mobile FROM GroupMaster g JOIN MemberMaster m ON m.MembID = g.HeadMembID WHERE g.GrouID = @GrouID", "GrouID", GrouID);
        }

        #endregion

        #region devices

        /// <summary>GrouID, DBUsed, GCMID: the client group's device.</summary>
        public void UpdateDeviceGCMID(DBParameters param)
        {
            // Client devices use UserType 'C' with the GrouID stored as UserID; advisers use 'A'
            // below. This ON CONFLICT target needs a unique key over UserType, UserID and DBUsed,
            // so each user keeps one row per database and a new GCMID replaces the old one.
            dataLibrary.ExecuteNonQuery("INSERT INTO MobileDevice (UserType, UserID, DBUsed, GCMID) VALUES ('C', @GrouID, @DBUsed, @GCMID) "
                + "ON CONFLICT (UserType, UserID, DBUsed) DO UPDATE SET GCMID = excluded.GCMID", param);
        }

        /// <summary>UserID, DBUsed, DeviceID: the adviser's device.</summary>
        public void UpdateAdvisorDeviceID(DBParameters param)
        {
            // Only DeviceID is updated on conflict, so the other columns of an existing adviser
            // row are kept.
            dataLibrary.ExecuteNonQuery("INSERT INTO MobileDevice (UserType, UserID, DBUsed, DeviceID) VALUES ('A', @UserID, @DBUsed, @DeviceID) "
                + "ON CONFLICT (UserType, UserID, DBUsed) DO UPDATE SET DeviceID = excluded.DeviceID", param);
        }

        public DataTable GetDeviceIdOfAdvisor(int UserID)
        {
            // An adviser can have one row per database, so several rows may come back.
            return Table("SELECT DeviceID, DBUsed FROM MobileDevice WHERE UserType = 'A' AND UserID = @UserID", "UserID", UserID);
        }

        #endregion

        #region usage logs and downloads

        /// <summary>Rows: Downloads columns.</summary>
        public bool DownloadsSave(DataTable dtdownloadsQuote)
        {
            return SaveRows("Downloads", dtdownloadsQuote);
        }

        /// <summary>The downloads of the document and the group (0 means all).</summary>
        public DataTable GetDownloadsData(int docuId, int GrouID)
        {
            // 0 for either ID drops that filter, so (0, 0) returns every download.
            return Table("SELECT * FROM Downloads WHERE (@DocuID = 0 OR DocuID = @DocuID) AND (@GrouID = 0 OR GrouID = @GrouID) ORDER BY DownloadedOn", "DocuID", docuId, "GrouID", GrouID);
        }

        /// <summary>Rows: MenuLog columns.</summary>
        public bool AllDetailWMPROMenuLogSave(DataTable dtMenuLog)
        {
            return SaveRows("MenuLog", dtMenuLog);
        }

        /// <summary>Rows: LoginLog columns.</summary>
        public bool WMPROLogiLogSave(DataTable dtMenuLogiLog)
        {
            return SaveRows("LoginLog", dtMenuLogiLog);
        }

        public DataTable GetLoginRecords()
        {
            return Table("SELECT l.*, g.GroupName FROM LoginLog l LEFT JOIN GroupMaster g ON g.GrouID = l.GrouID ORDER BY l.LoginOn DESC");
        }

        /// <summary>Menu accesses per category (all when pCategory is empty) over the last pNoofDays days.</summary>
        public DataTable GetAppUsageCountDetail(string pCategory, int pNoofDays)
        {
            // A null or empty category matches every category through IFNULL. The window starts at
            // midnight, pNoofDays days before today.
            return Table("SELECT Category, COUNT(*) AS UsageCount FROM MenuLog WHERE (IFNULL(@Category, '') = '' OR Category = @Category) AND AccessedOn >= @Since "
                + "GROUP BY Category ORDER BY UsageCount DESC", "Category", pCategory, "Since", Since(pNoofDays));
        }

        public DataTable GetAppUsageMenuDetail(int pGrouID)
        {
            return Table("SELECT MenuID, MenuName, COUNT(*) AS UsageCount FROM MenuLog WHERE GrouID = @GrouID GROUP BY MenuID, MenuName ORDER BY UsageCount DESC", "GrouID", pGrouID);
        }

        public DataTable GetAppUsageLIQuotesUserDetails(int QuotID)
        {
            return Table("SELECT q.*, g.GroupName FROM LIQuoteLog q LEFT JOIN GroupMaster g ON g.GrouID = q.GrouID WHERE q.QuotID = @QuotID ORDER BY q.RequestedOn", "QuotID", QuotID);
        }

        public DataTable GetUserwiseUsageHist(int GrouID)
        {
            return Table("SELECT * FROM MenuLog WHERE GrouID = @GrouID ORDER BY AccessedOn DESC", "GrouID", GrouID);
        }

        public DataTable GetFeatwiseUsageLog(int MenuId, string MenuType)
        {
            return Table("SELECT l.*, g.GroupName FROM MenuLog l LEFT JOIN GroupMaster g ON g.GrouID = l.GrouID WHERE l.MenuID = @MenuID AND l.MenuType = @MenuType ORDER BY l.AccessedOn DESC",
                "MenuID", MenuId, "MenuType", MenuType);
        }

        public DataTable GetMostAcceFeature()
        {
            return Table("SELECT MenuID, MenuType, MenuName, COUNT(*) AS UsageCount FROM MenuLog GROUP BY MenuID, MenuType, MenuName ORDER BY UsageCount DESC");
        }

        public DataTable GetMostAcceFeatureDrill1(int MenuId, string MenuType)
        {
            return Table("SELECT l.GrouID, g.GroupName, COUNT(*) AS UsageCount FROM MenuLog l LEFT JOIN GroupMaster g ON g.GrouID = l.GrouID "
                + "WHERE l.MenuID = @MenuID AND l.MenuType = @MenuType GROUP BY l.GrouID, g.GroupName ORDER BY UsageCount DESC", "MenuID", MenuId, "MenuType", MenuType);
        }

        public DataTable GetAppChatInitCount()
        {
            // Counts every chat row and the distinct groups among them; COUNT(DISTINCT) skips a
            // null GrouID.
            return Table("SELECT COUNT(*) AS ChatCount, COUNT(DISTINCT GrouID) AS GroupCount FROM ChatLog");
        }

        public DataTable GetAppChatInitDrill1(int pNoofDays)
        {
            return Table("SELECT c.GrouID, g.GroupName, COUNT(*) AS ChatCount FROM ChatLog c LEFT JOIN GroupMaster g ON g.GrouID = c.GrouID WHERE c.InitiatedOn >= @Since "
                + "GROUP BY c.GrouID, g.GroupName ORDER BY ChatCount DESC", "Since", Since(pNoofDays));
        }

        public DataTable GetBannerClickCount()
        {
            return Table("SELECT BannerID, COUNT(*) AS ClickCount FROM BannerClick GROUP BY BannerID ORDER BY ClickCount DESC");
        }

        public DataTable GetBannerClickDrill1Count(int pNoofDays)
        {
            return Table("SELECT BannerID, GrouID, COUNT(*) AS ClickCount FROM BannerClick WHERE ClickedOn >= @Since GROUP BY BannerID, GrouID ORDER BY ClickCount DESC", "Since", Since(pNoofDays));
        }

        /// <summary>GrouID, MobileNo, Message.</summary>
        public void SaveWhatsAppLog(DBParameters param)
        {
            dataLibrary.ExecuteNonQuery("INSERT INTO WhatsAppLog (GrouID, MobileNo, Message, SentOn) VALUES (@GrouID, @MobileNo, @Message, datetime('now', 'localtime'))", param);
        }

        static DateTime Since(int days)
        {
            // Counts back from today's midnight, and callers compare with >=. So 7 takes in today
            // and the seven days before it, and 0 covers today only.
            return DateTime.Today.AddDays(-days);
        }

        #endregion

        #region statements, KYC and registrar data

        /// <summary>GrouID, MembID, FromDate, ToDate, Email. Returns the request's reference, "SOA" and six digits.</summary>
        public string AddSOARequest(DBParameters param)
        {
            // RETURNING gives the new RequestID in the same statement. The request starts as
            // 'Pending' with no RefNo.
            long id = Convert.ToInt64(dataLibrary.ExecuteScalar("INSERT INTO SOARequest (GrouID, MembID, FromDate, ToDate, Email, Status, RequestedOn) "
                + "VALUES (@GrouID, @MembID, @FromDate, @ToDate, @Email, 'Pending', datetime('now', 'localtime')) RETURNING RequestID", param));
            // The ID is zero-padded to six digits, so 42 becomes SOA000042. IDs above 999999 keep
            // all their digits, e.g. SOA1234567.
            string reference = "SOA" + id.ToString("000000");
            // RefNo is written in a second statement, so between the two GetSOARequestStatus
            // cannot find the request by its reference.
            Execute("UPDATE SOARequest SET RefNo = @RefNo WHERE RequestID = @ID", "RefNo", reference, "ID", id);
            return reference;
        }

        /// <summary>RefNo.</summary>
        public DataTable GetSOARequestStatus(DBParameters param)
        {
            return dataLibrary.ExecuteDataTable("SELECT * FROM SOARequest WHERE RefNo = @RefNo", param);
        }

        /// <summary>Registrar: its statement-portal login.</summary>
        public DataSet GetSOARequestLogiDeta(DBParameters param)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM RegistrarLogin WHERE Registrar = @Registrar", param);
        }

        /// <summary>IFAID.</summary>
        public DataSet GetEkycPassword(DBParameters parameters)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM EkycConfig WHERE IFAID = @IFAID", parameters);
        }

        /// <summary>IFAID, UserName, Password; returns the saved row.</summary>
        public DataSet SaveEkycDetails(DBParameters parameters)
        {
            // INSERT OR REPLACE deletes any row that conflicts on the table's keys and inserts the
            // new one, so columns not listed here go back to their defaults.
            dataLibrary.ExecuteNonQuery("INSERT OR REPLACE INTO EkycConfig (IFAID, UserName, Password) VALUES (@IFAID, @UserName, @Password)", parameters);
            // Reuses the same parameters, so the saved row is read back by its IFAID.
            return GetEkycPassword(parameters);
        }

        /// <summary>The CAMS logins with their password expiry, soonest first.</summary>
        public DataTable GetCAMPSExpiryDetail()
        {
            // Ascending ExpiryDate puts the soonest expiry first; in SQLite, rows with a null
            // ExpiryDate sort before all others.
            return Table("SELECT * FROM RegistrarLogin WHERE Registrar = 'CAMS' ORDER BY ExpiryDate");
        }

        public DataTable GetCAMS360SecurityAnswers()
        {
            return Table("SELECT * FROM CAMS360Security ORDER BY QuestionID");
        }

        /// <summary>First table: QuestionID, Question, Answer.</summary>
        public bool SaveCAMS360SecurityAnswers(DataSet cams)
        {
            // Only the first table is saved, and a data set with no tables throws.
            return SaveRows("CAMS360Security", cams.Tables[0]);
        }

        public DataTable GetImportFilePassword(int IFAID)
        {
            return Table("SELECT Registrar, Password FROM ImportFilePassword WHERE IFAID = @IFAID", "IFAID", IFAID);
        }

        /// <summary>IFAID: its storage bucket settings.</summary>
        public DataSet GetAWSData(DBParameters dbparameter)
        {
            return dataLibrary.ExecuteDataSet("SELECT * FROM AWSConfig WHERE IFAID = @IFAID", dbparameter);
        }

        #endregion
    }
}
