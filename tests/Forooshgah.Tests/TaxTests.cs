/*
 * Tests the quarterly tax report (SanadMaliat) against the shared database: building it, exporting
 * it and deleting it. Each test confirms invoices dated in its own quarter through Foroosh and
 * Kharid. It marks them closed through Close so the report accepts them, then calls
 * SanadMaliat.Create for the current Persian year and that quarter. Party and Shahr supply the tax
 * fields that report rows and the export read. Row and Count read the exported file back as a
 * SQLite database, one row at a time, with its columns joined by "|".
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using Commons.Foundation;
using Forooshgah;
using Mercury.Framework;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Forooshgah.Tests
{
    /// <summary>
    /// The quarterly tax report, its TTMS export and its deletion. Each test uses its own quarter
    /// of the active fiscal year. The report takes only documents whose State column is Unchanged or that are closed
    /// into a cashier account; confirmed invoices are stored as New, so they are closed first (see Close).
    /// </summary>
    [Collection("Database")]
    public class TaxTests
    {
        /// <summary>
        /// The current Persian calendar year. Tarikh builds every invoice date in it, and every
        /// report here is made for it.
        /// </summary>
        private static readonly int Sal = new PersianCalendar().GetYear(DateTime.Today);

        /// <summary>
        /// Three first-quarter invoices: a sale of 3 × 1000 = 3000, a purchase of 5 × 400 = 2000
        /// and a second sale of 1 × 1000. Only the first two are closed, so only they are expected
        /// in the report.
        /// </summary>
        [Fact]
        public void QuarterlyReportCopiesClosedInvoicesOnceAndLinksThem()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            var moshtari = Party<ShakhsHaghighi>(null);
            var foroosh = Foroosh(anbar, kala, moshtari, 3, "02/10");
            // Dated 03/31, the last day of the quarter's third month, so the quarter's end date is
            // expected to be included.
            var kharid = Kharid(anbar, kala, Party<ShakhsHoghooghi>(null), 5, 400, "03/31");
            var bazForoosh = Foroosh(anbar, kala, moshtari, 1, "03/01");
            // bazForoosh is left in the state its confirmation gave it, which the report skips.
            Close(foroosh, kharid);

            // The quarter's first and last day must come back as the report's TarikhShoro and
            // Tarikh.
            SanadMaliat.TarikhShorooPayanFasl(Sal, 1, out var shoroo, out var payan);
            var sanadMaliat = SanadMaliat.Create(Sal, 1);
            Assert.Equal((shoroo, payan), (sanadMaliat.TarikhShoro.Value, sanadMaliat.Tarikh.Value));
            // The report may hold other invoices of the quarter, so its rows are narrowed to this
            // test's three invoices before comparing. Mablagh is the invoice total.
            var radifha = sanadMaliat.Asnad.Where(r => r.Factor.ID == foroosh.ID || r.Factor.ID == kharid.ID || r.Factor.ID == bazForoosh.ID).ToList();
            Assert.Equal(new[] { (foroosh.ID, 3000m, NoeSanad.FactorForoosh), (kharid.ID, 2000m, NoeSanad.FactorKharid) },
                radifha.Select(r => (r.Factor.ID, r.Mablagh, r.NoeSanad.Value)).OrderBy(r => r.Item1));
            Assert.Equal("فاکتور فروش", radifha.First(r => r.Factor.ID == foroosh.ID).OnvanNoeSanad);
            // Saving stores the report and links each included invoice to it.
            sanadMaliat.Save();

            // A new session makes the checks below read what Save stored, not the objects already
            // in memory.
            MercuryContext.ResetSession();
            // The included purchase carries the report's ID; the unclosed sale has none.
            Assert.Equal(sanadMaliat.ID, ForooshgahContext.Sanad.First(s => s.ID == kharid.ID).SanadMaliatID);
            Assert.Null(ForooshgahContext.Sanad.First(s => s.ID == bazForoosh.ID).SanadMaliatID);
            // The reloaded report holds exactly these two copies, so saving did not add them a
            // second time.
            Assert.Equal(2, ForooshgahContext.SanadMaliat.First(s => s.ID == sanadMaliat.ID).Asnad.Count(r => r.Factor.ID == foroosh.ID || r.Factor.ID == kharid.ID));
            // A second report for a quarter that already has one is refused with a
            // ValidationException.
            var error = Assert.Throws<ValidationException>(() => SanadMaliat.Create(Sal, 1));
            Assert.Equal("گزارش فصلی قبلاً صادر شده است.", error.Message);
        }

        /// <summary>
        /// Quarter 4 of 1403 runs from 2024-12-21 to 2025-03-20, and quarter 2 runs from 2024-06-21
        /// to 2024-09-21. A quarter number outside 1 to 4 leaves both dates at default(DateTime)
        /// without throwing.
        /// </summary>
        [Fact]
        public void QuarterBoundsAreTheJalaliSeasons()
        {
            SanadMaliat.TarikhShorooPayanFasl(1403, 4, out var shoroo, out var payan);
            Assert.Equal((new DateTime(2024, 12, 21), new DateTime(2025, 3, 20)), (shoroo, payan));
            SanadMaliat.TarikhShorooPayanFasl(1403, 2, out shoroo, out payan);
            Assert.Equal((new DateTime(2024, 6, 21), new DateTime(2024, 9, 21)), (shoroo, payan));
            SanadMaliat.TarikhShorooPayanFasl(1403, 5, out shoroo, out payan);
            Assert.Equal((default(DateTime), default(DateTime)), (shoroo, payan));
        }

        [Fact]
        public void ExportFillsTheTemplateCopyFromTheViewsAndTheShop()
        {
            Shop.LogIn();
            var shahr = Shahr();
            var vahedSenfi = ForooshgahContext.VahedSenfi.Single();
            // The shop record gets each field that the export's Moshakhasat table and the
            // validation before export read.
            vahedSenfi.CodeEghtesadiJadid = "4111"; vahedSenfi.CodeMelli = "0011223344"; vahedSenfi.NoeSherkat = NoeSherkat.Hoghooghi;
            vahedSenfi.CodePosti = "1111111111"; vahedSenfi.Telephone = "22334455"; vahedSenfi.ShomarehSabt = "9988"; vahedSenfi.Address = "خیابان";
            vahedSenfi.Shahr = shahr; vahedSenfi.EdarehKolOmoorMaliati = new EdarehKolOmoorMaliati { Code = 77, Onvan = "اداره کل" };
            vahedSenfi.EdarehKolOmoorMaliati.Save();
            vahedSenfi.CodeRahgiri = "R-1"; vahedSenfi.VazeyatSabtNamCodeEghtesadi = VazeyatSabtNamCodeEghtesadi.NamKarbariDaram;
            vahedSenfi.NamMoadi = "مودی"; vahedSenfi.Tabeiat = Tabeiat.Irani;
            vahedSenfi.Save();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(1000);
            // The goods are subject to both taxes, so the invoice rows carry tax and levy amounts.
            kala.MashmoolMaliat = true; kala.MashmoolAvarez = true; kala.Save();
            var settings = ForooshgahContext.SanadSettings;
            var (darsadMaliat, darsadAvarez) = (settings.DarsadMaliat, settings.DarsadAvarez);
            // The 6% and 3% rates hold only while the two invoices are confirmed. They are put
            // back before the report is made. The expected 180 and 90 (3000 × 0.06 and 3000 ×
            // 0.03) and the purchase's 84 and 42 (2 × 700 = 1400, times 0.06 and 0.03) must
            // therefore come from what the invoices stored.
            settings.DarsadMaliat = 0.06m; settings.DarsadAvarez = 0.03m;
            FactorForoosh foroosh;
            FactorKharid kharid;
            try
            {
                foroosh = Foroosh(anbar, kala, Party<ShakhsHaghighi>(shahr), 3, "05/10");
                kharid = Kharid(anbar, kala, Party<ShakhsHoghooghi>(shahr), 2, 700, "06/20");
            }
            finally { settings.DarsadMaliat = darsadMaliat; settings.DarsadAvarez = darsadAvarez; }
            Close(foroosh, kharid);
            var sanadMaliat = SanadMaliat.Create(Sal, 2);
            sanadMaliat.Save();
            // An empty string means no required field is missing for the export.
            Assert.Equal("", sanadMaliat.ValidateBeforeSaveAccess());

            var path = Path.Combine(Path.GetTempPath(), "ttms-" + sanadMaliat.ID + ".mdb");
            // A file is already at the path, so SaveAccess must write over it and leave a database
            // that SQLite can open.
            File.WriteAllText(path, "an earlier export");
            sanadMaliat.SaveAccess(path);

            using (var file = new SqliteConnection("Data Source=" + path))
            {
                file.Open();
                var tarikh = PersianDateUtil.GetPersianDate(foroosh.Tarikh.Value, false, true);
                // The buyer columns come from Party and from the city's prefix 021, province code
                // 23 and city code 2301. Price is 3 × 1000.
                Assert.Equal($"1|{kala.Onvan}|0|3000|180|90|0|0|1|1234567890|021|88776655|خیابان آزادی|خریدار|{foroosh.Moshtari.NamKhanevadegi}|0012345678|4|23|2301|0|{tarikh}",
                    Row(file, "select Radif, KalaKhadamatName, BargashtType, Price, MaliatArzeshAfzoodeh, AvarezArzeshAfzoodeh, TakhfifPrice, SayerAvarez, HCKharidarTypeCode, KharidarPostCode, KharidarPerCityCode, KharidarTell, KharidarAddress, KharidarName, KharidarLastNameSherkatName, KharidarNationalCode, HCKharidarType1Code, StateCode, CityCode, FactorNo, FactorDate from Foroush_Detail"));
                // The header table holds the report's ID, quarter and year.
                Assert.Equal($"{sanadMaliat.ID}|2|{Sal}", Row(file, "select * from Foroush"));
                Assert.Equal($"1400|84|42|2|{kharid.TaminKonandeh.Nam}|{kharid.TaminKonandeh.Nam}|411122223333|4|1|5",
                    Row(file, "select Price, MaliatArzeshAfzoodeh, AvarezArzeshAfzoodeh, HCForoushandeTypeCode, ForoushandeName, ForoushandeLastNameSherkatName, ForoushandeEconomicNO, HCForoushandeType1Code, VajhType, SarFaslType from Kharid_Detail"));
                Assert.Equal($"{sanadMaliat.ID}|2|{Sal}", Row(file, "select * from Kharid"));
                Assert.Equal("فروشگاه|0011223344|2|9988|2301|77|R-1|0|مودی|0", Row(file, "select companyNameField, nationalCodeField, taxPayerTypeField, registrationNoField, ShahrCode, EdareKolCode, UserName, SabteNam, MoadyName, Tabeiat from Moshakhasat"));
                // Exactly one sale row and one purchase row are exported for this quarter's
                // report.
                Assert.Equal(2, Count(file, "select count(*) from Foroush_Detail") + Count(file, "select count(*) from Kharid_Detail"));
            }
            // Pooled SQLite connections keep the file open, so the pools are cleared before the
            // file can be deleted.
            SqliteConnection.ClearAllPools();
            File.Delete(path);
        }

        [Fact]
        public void ValidationBeforeExportNamesMissingShopAndPartyFields()
        {
            Shop.LogIn();
            var moshtari = Party<ShakhsHoghooghi>(null);
            moshtari.Adress = null;
            moshtari.ShomarehEghtesadi = null;
            moshtari.Save();
            var foroosh = Foroosh(Shop.Anbar(), Shop.Kala(500), moshtari, 1, "08/10");
            Close(foroosh);
            // The report is built before the shop record loses CodeRahgiri. That change is never
            // saved.
            var sanadMaliat = SanadMaliat.Create(Sal, 3);
            var vahedSenfi = ForooshgahContext.VahedSenfi.Single();
            vahedSenfi.CodeRahgiri = null;
            // The finally block resets the session, so the unsaved change to the shop record goes
            // with it.
            try
            {
                var result = sanadMaliat.ValidateBeforeSaveAccess();
                // The result opens with the shop's section, and each missing field is listed as
                // "Name: Required".
                Assert.StartsWith("فروشگاه: \r\n", result);
                Assert.Contains("CodeRahgiri: Required", result);
                // The party's section starts after its header line, which holds its Nam and a
                // space. Its field lines run until the next line starting with "*". Blank lines
                // are dropped and the rest are sorted before comparing. Shahr is missing because
                // Party was given null.
                var party = result.Substring(result.IndexOf("طرف حساب:" + moshtari.Nam + " ")).Split('\n').Skip(1).Select(l => l.Trim()).TakeWhile(l => !l.StartsWith("*"));
                Assert.Equal(new[] { "Adress: Required", "Shahr: Required", "ShomarehEghtesadi: Required" }, party.Where(l => l != "").OrderBy(l => l));
            }
            finally { MercuryContext.ResetSession(); }
        }

        [Fact]
        public void OnlyTheLatestReportIsDeletedAndItsInvoicesAreFreed()
        {
            Shop.LogIn();
            var anbar = Shop.Anbar();
            var kala = Shop.Kala(800);
            var foroosh = Foroosh(anbar, kala, Party<ShakhsHaghighi>(null), 2, "11/10");
            Close(foroosh);
            // Every report stored before this one, from earlier quarters or earlier runs.
            var older = ForooshgahContext.SanadMaliat.ToList();
            var sanadMaliat = SanadMaliat.Create(Sal, 4);
            Assert.Contains(sanadMaliat.Asnad, r => r.Factor.ID == foroosh.ID);
            sanadMaliat.Save();

            // DeleteAvailable holds only for the newest report: it is false for null and for each
            // older report.
            Assert.True(SanadMaliat.DeleteAvailable(sanadMaliat));
            Assert.False(SanadMaliat.DeleteAvailable(null));
            Assert.All(older, s => Assert.False(SanadMaliat.DeleteAvailable(s)));
            sanadMaliat.DeleteSanadMaliat();

            MercuryContext.ResetSession();
            // Deleting clears the invoice's link to the report and removes the report.
            Assert.Null(ForooshgahContext.Sanad.First(s => s.ID == foroosh.ID).SanadMaliatID);
            Assert.False(ForooshgahContext.SanadMaliat.Any(s => s.ID == sanadMaliat.ID));
            // With its link cleared, the sale goes into a new quarter-4 report again. That report
            // is never saved, and the reset below drops it.
            Assert.Contains(SanadMaliat.Create(Sal, 4).Asnad, r => r.Factor.ID == foroosh.ID);
            MercuryContext.ResetSession();
        }

        /// <summary>
        /// Joins Sal and a "MM/dd" string into a Persian "yyyy/MM/dd" date and converts it; "02/10"
        /// is the tenth day of the second month.
        /// </summary>
        private static DateTime Tarikh(string mahRooz) => PersianDateUtil.GetDate(Sal + "/" + mahRooz);

        private static Shahr Shahr()
        {
            // The province and city codes are what the export writes as StateCode and CityCode.
            // PishShomareh is exported as the buyer's city prefix.
            var ostan = new Ostan { Nam = "تهران", CodeVezaratDaraei = "23" };
            ostan.Save();
            var shahr = new Shahr { Nam = "تهران", CodeVezaratDaraei = "2301", PishShomareh = "021", Ostan = ostan };
            shahr.Save();
            return shahr;
        }

        /// <summary>A party with its tax fields: a person (CodeMeli) or a company (ShomarehEghtesadi).</summary>
        private static T Party<T>(Shahr shahr) where T : TarafHesabBirooni, new()
        {
            var party = new T();
            party.AfterCreation();
            // A person gets the fixed name that the export expects as KharidarName, plus a unique
            // family name. A company gets a unique name and no family name, and the export repeats
            // that name in both name columns.
            party.Nam = party is ShakhsHaghighi ? "خریدار" : "شرکت " + Shop.Next();
            party.NamKhanevadegi = party is ShakhsHaghighi ? "شماره " + Shop.Next() : null;
            party.Adress = "خیابان آزادی"; party.CodePosti = "1234567890"; party.Telephone = "88776655";
            // Shahr may be null, which the validation test relies on to get "Shahr: Required".
            party.NoeMaliat = NoeMaliatTarafHesab.MasrafKonandehNahaei; party.Shahr = shahr;
            if (party is ShakhsHaghighi haghighi) haghighi.CodeMeli = "0012345678";
            if (party is ShakhsHoghooghi hoghooghi) hoghooghi.ShomarehEghtesadi = "411122223333";
            party.Save();
            return party;
        }

        private static FactorForoosh Foroosh(Anbar anbar, Kala kala, TarafHesab moshtari, decimal meghdar, string mahRooz)
        {
            // One-row sale at the given month and day, then confirmed. The unit price comes from
            // the goods.
            var factor = Shop.FactorForoosh(anbar, moshtari, (kala, meghdar));
            factor.Tarikh = Tarikh(mahRooz);
            return factor.Confirmed();
        }

        private static FactorKharid Kharid(Anbar anbar, Kala kala, TarafHesab taminKonandeh, decimal meghdar, decimal bahayeVahed, string mahRooz)
        {
            var factor = Shop.FactorKharid(taminKonandeh, anbar, (kala, meghdar, bahayeVahed));
            factor.Tarikh = Tarikh(mahRooz);
            return factor.Confirmed();
        }

        /// <summary>
        /// Closes the invoices into a cashier account document as the cashier close-out (another job) leaves them:
        /// its document row and its statement <c>UPDATE Sanad Set SanadHesabSandooghdarID = ...</c>. The ambient session is
        /// then dropped, as the close-out ran apart.
        /// </summary>
        private static void Close(params Sanad[] asnad)
        {
            using (var handler = new SessionHandler())
            {
                // Inserts the cashier account document and reads its new ID back in the same
                // statement.
                var id = handler.Session.CreateSQLQuery("INSERT INTO dbo.Sanad (Type, NoeSanad, Tarikh, State) VALUES ('SanadHesabSandooghdar', 16, :tarikh, 1) RETURNING ID")
                    .SetParameter("tarikh", DateTime.Now).UniqueResult<int>();
                // Points every given invoice at that document in one statement, with the ID list
                // built from the entities.
                handler.Session.Execute("UPDATE Sanad Set SanadHesabSandooghdarID = " + id + " Where ID in(" + string.Join(",", asnad.Select(s => s.ID)) + ")");
            }
            // The ambient session may still hold these invoices as they were before the update.
            // Resetting it makes later reads see the new column.
            MercuryContext.ResetSession();
        }

        /// <summary>
        /// Reads only the first row of the query. When there is none, the assertion fails with the
        /// SQL as its message.
        /// </summary>
        private static string Row(SqliteConnection file, string sql)
        {
            using (var command = file.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read(), sql);
                    // Invariant culture keeps numbers free of any local separators, so the joined
                    // text can be compared exactly.
                    return string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>
        /// Parses the single value returned by a count(*) query.
        /// </summary>
        private static long Count(SqliteConnection file, string sql) => long.Parse(Row(file, sql));
    }
}
