/*
 * Exercises the master data entities against the database shared by the "Database" collection:
 * each test saves rows it builds itself, then reads them back through Shop.Reload, a
 * ForooshgahContext query or a reset session, or checks the Persian message that a refused save
 * records. Error is the shared pattern: the save must throw ValidationException, aliased Refused,
 * and the message is then read from the entity's PropertyErrors under one property name. Tests
 * that change shared settings copy the old values first and restore them in finally, so the other
 * tests of the collection find the settings as they were.
 */
using System;
using Refused = System.ComponentModel.DataAnnotations.ValidationException;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Xunit;

namespace Forooshgah.Tests
{
    [Collection("Database")]
    public class MasterDataTests
    {
        /// <summary>
        /// Asserts that the save is refused and returns the message recorded under property, or
        /// null when that property has none; a caller that only asserts NotNull checks that the
        /// rule fired on that property without fixing its wording.
        /// </summary>
        private static string Error(EntityObject entity, Action save, string property)
        {
            Assert.Throws<Refused>(save);
            return entity.PropertyErrors.TryGetValue(property, out var error) ? error : null;
        }

        [Fact]
        public void ProductKeepsUnitsPricesGroupAndStock()
        {
            Shop.LogIn();
            var gorooh = new GoroohKala { Code = Shop.Next(), Onvan = "گروه " + Shop.Next() };
            gorooh.Save();
            var vahed = Shop.Vahed();
            var kala = new Kala();
            kala.AfterCreation();
            kala.Code = Shop.Next();
            kala.Onvan = "کالا " + kala.Code;
            kala.VahedAnbar = vahed;
            kala.ZaribTabdilVahed = 12;
            kala.Gheymat = 120000;
            kala.GheymatForoosh = 15000;
            kala.Gorooh = gorooh;
            kala.Tasvir = new byte[] { 137, 80, 78, 71 };
            kala.Save();
            // Only VahedAnbar was set, yet the save is expected to fill Vahed with the very same
            // object.
            Assert.Same(vahed, kala.Vahed);
            // Purchase price per smaller unit: the price of 120000 divided by the conversion
            // factor of 12 gives 10000.
            Assert.Equal(10000, kala.GheymatKharidBeVahedJoz);
            kala.GheymatForoosh = 16000;
            kala.Save();
            // The reloaded copy shows what was written to the database, not what the in-memory
            // object still holds.
            var khandeh = Shop.Reload<Kala>(kala);
            // The second save changed only the sale price, so the derived per-unit purchase price
            // must still be 10000.
            Assert.Equal((16000m, 10000m, vahed.ID, gorooh.ID), (khandeh.GheymatForoosh, khandeh.GheymatKharidBeVahedJoz, khandeh.Vahed.ID, khandeh.Gorooh.ID));
            Assert.Equal(kala.Tasvir, khandeh.Tasvir);
            // The group is new, so its product list must hold exactly this one product.
            Assert.Equal(new[] { kala.ID }, Shop.Reload<GoroohKala>(gorooh).Kalaha.Select(k => k.ID));
            Shop.LogIn();
            foreach (var meghdar in new[] { 2m, 3m })
                Shop.FactorForoosh(Shop.Anbar(), null, (ForooshgahContext.Kala.First(k => k.ID == kala.ID), meghdar)).Confirm();
            // Nothing was ever received into stock, so the two sales drive the total stock from 0
            // to -5: a confirmed sale is allowed to take stock below zero.
            Assert.Equal(-5, ForooshgahContext.Kala.First(k => k.ID == kala.ID).MojoodiKol);
            var bikar = Shop.Kala(100);
            // A fresh product with no documents can be deleted, and the query then no longer finds
            // it.
            bikar.Delete();
            Assert.False(ForooshgahContext.Kala.Any(k => k.ID == bikar.ID));
        }

        [Fact]
        public void ProductRulesRejectDuplicatesBlankTitleAndBadStockLimits()
        {
            var aval = Shop.Kala(100);
            aval.Barcode = "B" + aval.Code;
            aval.ShomarehHafezehTarazo = Shop.Next();
            aval.Save();
            // Builds a product that would save on its own, sharing aval's unit, then applies one
            // change, so each refusal below comes from the single property under test.
            Kala Copy(Action<Kala> change)
            {
                var kala = new Kala { Code = Shop.Next(), Onvan = "کالا " + Shop.Next(), Vahed = aval.Vahed, VahedAnbar = aval.Vahed, ZaribTabdilVahed = 1, GheymatForoosh = 10 };
                kala.AfterCreation();
                change(kala);
                return kala;
            }
            var kopi = Copy(k => k.Code = aval.Code);
            Assert.Equal("کد نمی تواند تکراری باشد", Error(kopi, kopi.Save, "Code"));
            kopi = Copy(k => k.Onvan = aval.Onvan);
            Assert.Equal("عنوان کالا نمی تواند تکراری باشد.", Error(kopi, kopi.Save, "Onvan"));
            // A title of blanks only is refused; the message itself is not fixed by the test.
            kopi = Copy(k => k.Onvan = "  ");
            Assert.NotNull(Error(kopi, kopi.Save, "Onvan"));
            kopi = Copy(k => k.ShomarehHafezehTarazo = aval.ShomarehHafezehTarazo);
            Assert.Equal("شماره حافظه ترازو نمی تواند تکراری باشد", Error(kopi, kopi.Save, "ShomarehHafezehTarazo"));
            // A minimum stock of 50 above a maximum of 20 is refused, and the error is recorded on
            // the minimum.
            kopi = Copy(k => { k.HadeaghalMeghdarKalaDarAnbar = 50; k.HadeaksarMeghdarKalaDarAnbar = 20; });
            Assert.Equal("حداقل موجودی مجاز در انبار نمی تواند از حداکثر بیشتر باشد.", Error(kopi, kopi.Save, "HadeaghalMeghdarKalaDarAnbar"));
            // With the maximum at 0 the same minimum of 50 saves, so a maximum of 0 is not
            // enforced as a limit.
            kopi.HadeaksarMeghdarKalaDarAnbar = 0;
            kopi.Save();
            // With this flag set even aval, whose code belongs only to itself, is refused as a
            // duplicate; the flag is cleared right after so that later saves of aval pass.
            aval.checkDuplicateCodeExternal = true;
            Assert.Equal("کد نمی تواند تکراری باشد", Error(aval, aval.Save, "Code"));
            aval.checkDuplicateCodeExternal = false;

            // The barcode check follows a shared setting, so its value is kept and put back in
            // finally.
            var settings = ForooshgahContext.ValidationSettings;
            var control = settings.ControlBarcodeTekrari;
            try
            {
                // The setting works as the test pins it: with false a second product with the same
                // barcode is refused, and with true it saves, leaving 2 products with that
                // barcode.
                settings.ControlBarcodeTekrari = false;
                kopi = Copy(k => k.Barcode = aval.Barcode);
                Assert.Equal("بارکد نمی تواند تکراری باشد.", Error(kopi, kopi.Save, "Barcode"));
                settings.ControlBarcodeTekrari = true;
                Copy(k => k.Barcode = aval.Barcode).Save();
                Assert.Equal(2, ForooshgahContext.Kala.Count(k => k.Barcode == aval.Barcode));
            }
            finally { settings.ControlBarcodeTekrari = control; }
        }

        [Fact]
        public void ProductGroupTreeKeepsCodesAndSiblingTitlesUnique()
        {
            // Codes offset by 5000 keep these groups apart from the small code used further down.
            var rishe = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "ریشه " + Shop.Next() };
            rishe.Save();
            var farzand = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "فرزند", GoroohPedar = rishe };
            farzand.Save();
            var hamsatr = new GoroohKala { Code = 5000 + Shop.Next(), Onvan = "فرزند", GoroohPedar = rishe };
            // A second child of the same parent with the same title is refused.
            Assert.Equal("عنوان نمی تواند تکراری باشد", Error(hamsatr, hamsatr.Save, "Onvan"));
            hamsatr.GoroohPedar = farzand;
            // Moved under farzand, the same title saves: the title rule compares only siblings.
            hamsatr.Save();
            // hamsatr now hangs under farzand, so the root's subgroups hold farzand alone.
            Assert.Equal(new[] { farzand.ID }, Shop.Reload<GoroohKala>(rishe).ZeirGorohha.Select(g => g.ID));
            // A small code, 40 plus the remainder of Next() by 50, for the duplicate-code check
            // below.
            var kochak = new GoroohKala { Code = 40 + Shop.Next() % 50, Onvan = "کوچک " + Shop.Next() };
            kochak.Save();
            var tekrari = new GoroohKala { Code = kochak.Code, Onvan = "کوچک " + Shop.Next() };
            // Repeating the small code of another group is refused.
            Assert.Equal("کد گروه نمی تواند تکراری باشد.", Error(tekrari, tekrari.Save, "Code"));
            var bozorg = new GoroohKala { Code = rishe.Code, Onvan = "بزرگ " + Shop.Next() };
            // Repeating rishe's code, offset by 5000, still saves, while the small code above was
            // refused; neither pair has a parent, so the two cases differ only in the size of the
            // code.
            bozorg.Save();
        }

        [Fact]
        public void AttributesUnitsQuickAccessAndSalespeopleAreStored()
        {
            var kala = Shop.Kala(100);
            var vijegi = new Vijegi { Onvan = "رنگ " + Shop.Next() };
            vijegi.Save();
            var meghdar = new MeghdarVijegi { Vijegi = vijegi, Meghdar = "قرمز" };
            meghdar.Save();
            var vijegiKala = new MeghdarVijegiKala { MeghdarVijegi = meghdar, Kala = kala };
            vijegiKala.Save();
            var bikala = new MeghdarVijegiKala { MeghdarVijegi = meghdar };
            // A value assignment without a product is refused on Kala; the message is not fixed.
            Assert.NotNull(Error(bikala, bikala.Save, "Kala"));
            // The reload reaches the value text through the assignment's link.
            Assert.Equal("قرمز", Shop.Reload<MeghdarVijegiKala>(vijegiKala).MeghdarVijegi.Meghdar);

            var vahed = Shop.Vahed();
            var vahedTekrari = new VahedKala { Code = vahed.Code, Onvan = vahed.Onvan };
            // One save records both errors, on Code and on Onvan, so validation goes on after the
            // first failing rule.
            Assert.Throws<Refused>(vahedTekrari.Save);
            Assert.Equal("کد نمی تواند تکراری باشد", vahedTekrari.PropertyErrors["Code"]);
            Assert.Equal("عنوان نمی تواند تکراری باشد", vahedTekrari.PropertyErrors["Onvan"]);

            var dastresi = new DastresiSariKala { Kala = kala, Shakhes = 3 };
            dastresi.Save();
            Assert.Equal(kala.ID, Shop.Reload<DastresiSariKala>(dastresi).Kala.ID);

            var forooshandeh = new Forooshandeh { Code = Shop.Next(), Onvan = "فروشنده" };
            forooshandeh.Save();
            // A salesperson saved a moment earlier can be deleted again.
            forooshandeh.Delete();
            var binam = new Forooshandeh { Code = Shop.Next() };
            // A salesperson without a title is refused on Onvan.
            Assert.NotNull(Error(binam, binam.Save, "Onvan"));
        }

        [Fact]
        public void GeographyTaxOfficesBanksAndAccountsAreStoredWithTheirRules()
        {
            var keshvar = new Keshvar { Nam = "ایران", PishShomareh = "98" };
            keshvar.Save();
            var ostan = new Ostan { Nam = "تهران", Keshvar = keshvar, CodeVezaratDaraei = "23" };
            ostan.Save();
            var shahr = new Shahr { Nam = "ری", Ostan = ostan, PishShomareh = "021" };
            shahr.Save();
            var edareh = new EdarehKolOmoorMaliati { Code = Shop.Next(), Onvan = "اداره کل", Ostan = ostan };
            edareh.Save();
            // Reading the city through the base type MahalJoghrafiaei still yields a Shahr, as the
            // casts show, with its province and country reachable.
            var khandeh = Shop.Reload<MahalJoghrafiaei>(shahr);
            Assert.Equal(("ری", "تهران", "ایران"), (khandeh.Nam, ((Shahr)khandeh).Ostan.Nam, ((Shahr)khandeh).Ostan.Keshvar.Nam));
            Assert.Equal("23", Shop.Reload<EdarehKolOmoorMaliati>(edareh).Ostan.CodeVezaratDaraei);

            var bank = new Bank { ShenasehBank = "10", NamBank = "مرکزی" };
            bank.Save();
            // The test expects bank identifier "10" to mark the central bank.
            Assert.True(bank.IsBankMarkazi);
            var shobeh = new ShobehBank { NamShobeh = "شعبه " + Shop.Next() };
            shobeh.Bank = bank;
            shobeh.CodeShobeh = "123";
            // The branch identifier combines bank identifier 10 and branch code 123 into the
            // 8-digit 01000123, before any save.
            Assert.Equal("01000123", shobeh.ShenasehShobeh);
            shobeh.Save();
            Assert.Equal(new[] { shobeh.ID }, Shop.Reload<Bank>(bank).ShobehHa.Select(sh => sh.ID));
            var bishobeh = new ShobehBank { Bank = bank, CodeShobeh = "1" };
            // A branch without a name is refused with the shared RequiredError text.
            Assert.Equal(EntityObject.RequiredError, Error(bishobeh, bishobeh.Save, "NamShobeh"));

            var noe = new NoeHesabBanki { Onvan = "جاری", DastehChekDarad = true };
            noe.Save();
            var hesab = new HesabBanki();
            hesab.AfterCreation();
            hesab.ShomarehHesabBanki = "0101" + Shop.Next();
            hesab.NoeHesabBanki = noe;
            hesab.Shobeh = ForooshgahContext.CurrentSession.Get<ShobehBank>(shobeh.ID);
            // The first owner name is required before an account saves.
            Assert.Equal(EntityObject.RequiredError, Error(hesab, hesab.Save, "NamSahbHesab1"));
            hesab.NamSahbHesab1 = "فروشگاه";
            hesab.Save();
            // Read as a TarafHesab, the account's Nam is its account number.
            Assert.Equal(hesab.ShomarehHesabBanki, Shop.Reload<TarafHesab>(hesab).Nam);
            var kartKhan = new KartKhan { Onvan = "کارتخوان", ShomarehTerminal = "77" };
            // A card reader must name the bank account it pays into.
            Assert.Equal(EntityObject.RequiredError, Error(kartKhan, kartKhan.Save, "HesabBanki"));
            kartKhan.HesabBanki = ForooshgahContext.HesabBanki.First(h => h.ID == hesab.ID);
            kartKhan.Save();
            Assert.Equal(hesab.ShomarehHesabBanki, Shop.Reload<KartKhan>(kartKhan).HesabBanki.ShomarehHesabBanki);
        }

        [Fact]
        public void WarehousesCashBoxesCurrenciesAndCatalogsAreStored()
        {
            var masool = Shop.LogIn();
            var anbar = new Anbar { Code = Shop.Next(), Onvan = "انبار " + Shop.Next(), MasoolAnbar = masool };
            anbar.Save();
            Assert.Equal(masool.ID, Shop.Reload<Anbar>(anbar).MasoolAnbar.ID);
            var bicode = new Anbar { Onvan = "بی کد" };
            // A warehouse without a code is refused.
            Assert.Equal(EntityObject.RequiredError, Error(bicode, bicode.Save, "Code"));
            var sandoogh = new Sandoogh { Onvan = "صندوق " + Shop.Next() };
            sandoogh.Save();

            var arz = new Arz { Onvan = "یورو " + Shop.Next(), Nerkh = 600000, Tarikh = MercuryContext.CurrentDate };
            arz.Save();
            var arzTekrari = new Arz { Onvan = arz.Onvan, Nerkh = 1, Tarikh = MercuryContext.CurrentDate };
            // A second currency with the same title is refused, even with another rate.
            Assert.Equal("عنوان ارز نمی تواند تکراری باشد.", Error(arzTekrari, arzTekrari.Save, "Onvan"));
            arz.Nerkh = 610000;
            // Saving again updates the rate, and the reload reads 610000.
            arz.Save();
            Assert.Equal(610000, Shop.Reload<Arz>(arz).Nerkh);

            var noeForoosh = new NoeForoosh { Onvan = "عمده " + Shop.Next(), NoeGheymat = NoeGheymat.GheymatOmdeh };
            noeForoosh.Save();
            var noeAnbar = new NoeSanadAnbar { Onvan = "ضایعات", Code = "Zayeat" + Shop.Next(), Voroodi = -1, Systemi = false };
            noeAnbar.Save();
            var dasteh = new DastehDaryaftPardakht { Onvan = "هزینه ها", GoroohDaryaftPardakht = GoroohDaryaftPardakht.Hazineh };
            dasteh.Save();
            var noeDaryaft = new NoeDaryaftPardakht { Onvan = "اجاره" };
            Assert.Equal(EntityObject.RequiredError, Error(noeDaryaft, noeDaryaft.Save, "DastehDaryaftPardakht"));
            noeDaryaft.DastehDaryaftPardakht = dasteh;
            noeDaryaft.Save();
            var moein = new HesabMoein { Onvan = "سایر", Moein = 1000 + Shop.Next() };
            moein.Save();
            // ResetSession drops the thread's session and the cached settings, so the reads below
            // come from the database and not from objects still held in memory.
            MercuryContext.ResetSession();
            Assert.Equal(NoeGheymat.GheymatOmdeh, ForooshgahContext.DefaultNoeForoosh.First(n => n.ID == noeForoosh.ID).NoeGheymat);
            Assert.Equal(-1, ForooshgahContext.NoeSanadAnbar.First(n => n.Code == noeAnbar.Code).Voroodi);
            Assert.Equal(GoroohDaryaftPardakht.Hazineh, Shop.Reload<NoeDaryaftPardakht>(noeDaryaft).DastehDaryaftPardakht.GoroohDaryaftPardakht);
            Assert.Equal(moein.Moein, ForooshgahContext.HesabMoein.First(h => h.ID == moein.ID).Moein);
            // A row the test does not create: the one with ID 13 is expected to exist, with Moein
            // 13.
            Assert.Equal(13, ForooshgahContext.HesabMoein.First(h => h.ID == 13).Moein);
        }

        [Fact]
        public void BranchProfileIsTheUsersBranchForNewDocuments()
        {
            var karmand = Shop.LogIn();
            var vahedSenfi = new VahedSenfi { CodeEghtesadiJadid = "411111111111", Tabeiat = Tabeiat.Irani };
            // A branch profile without a name is refused.
            Assert.Equal(EntityObject.RequiredError, Error(vahedSenfi, vahedSenfi.Save, "Nam"));
            vahedSenfi.Nam = "شعبه " + Shop.Next();
            vahedSenfi.Save();
            Assert.Equal(vahedSenfi.Nam, Shop.Reload<VahedSenfi>(vahedSenfi).Nam);
            var shobehUser = ForooshgahContext.ShobehUserSettings;
            shobehUser.ShobehJari = vahedSenfi.ID;
            // Stored as the logged-in employee's own setting, which new documents then read.
            MercuryContext.CurrentSession.SaveUserSettings(shobehUser, karmand.User);
            var factor = new FactorForoosh();
            factor.AfterCreation();
            // A new invoice takes its branch from that user setting.
            Assert.Equal(vahedSenfi.ID, factor.Shobeh.ID);
            var shakhs = Shop.ShakhsHaghighi();
            Shop.FactorForoosh(Shop.Anbar(), shakhs, (Shop.Kala(7000), 1)).Confirm();
            // One unit sold for 7000 on account gives the party a balance of 7000.
            Assert.Equal(7000, shakhs.Mandeh);
            // Logging in as employee ID 4 switches the current branch, which reads 1 here.
            ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Karmand.First(k => k.ID == 4);
            Assert.Equal(1, ForooshgahContext.ShobehUserSettings.ShobehJari);
            // The same party now shows 0, because its balance counts only documents of the current
            // branch and the sale was made in the other one.
            Assert.Equal(0, shakhs.Mandeh);
        }

        /// <summary>
        /// Builds an unsaved employee with a login; password and confirm go in separately so a
        /// mismatch can be tested, and sandooghdar sets the cashier flag.
        /// </summary>
        private static Karmand Karmand(string password, string confirm, bool sandooghdar = true)
        {
            var karmand = new Karmand();
            karmand.AfterCreation();
            karmand.Nam = "کارمند";
            karmand.NamKhanevadegi = "شماره " + Shop.Next();
            karmand.Sandooghdar = sandooghdar;
            karmand.User = new User { Name = "user" + Shop.Next(), Password = password };
            karmand.ConfirmPassword = confirm;
            return karmand;
        }

        [Fact]
        public void EmployeeLoginGetsRoleAndPeriodAndIsDeletedWithIt()
        {
            Shop.LogIn();
            var foroosh = new Permission { Name = "Foroosh", Active = true };
            foroosh.Save();
            var ebtal = new Permission { Name = "Foroosh.Ebtal", Active = true, Parent = foroosh };
            ebtal.Save();
            var forooshandeh = new SMERole { Name = "فروشنده " + Shop.Next() };
            forooshandeh.RolePermissions.Add(foroosh);
            forooshandeh.Save();
            var modir = new SMERole { Name = "مدیر " + Shop.Next() };
            modir.Save();
            Assert.Equal(new[] { foroosh.ID }, Shop.Reload<SMERole>(forooshandeh).RolePermissions.Select(p => p.ID));
            // The child permission is reached from its parent through Childs.
            Assert.Equal(new[] { ebtal.ID }, Shop.Reload<Permission>(foroosh).Childs.Select(p => p.ID));

            var karmand = Karmand("pw", "pw");
            // SaveUser stores the login with the given role, and Confirm then saves the employee.
            karmand.SaveUser(forooshandeh);
            karmand.Confirm();
            Assert.Equal(forooshandeh.ID, karmand.User.GetRole().ID);
            // Confirming also stores the user's own current fiscal period, equal to the first
            // active period.
            Assert.Equal(ForooshgahContext.DorehMaliFaal.First().ID, MercuryContext.CurrentSession.GetSettings<DorehMaliUserSettings>(karmand.User).DorehMaliJari);
            karmand.SaveUser(modir);
            var user = karmand.User;
            // Saving the user with another role replaces the old one, leaving modir alone.
            Assert.Equal(new[] { modir.ID }, ForooshgahContext.UserRole.Where(r => r.UserID == user.ID).Select(r => r.Role.ID).ToList());
            Assert.Equal(karmand.ID, ForooshgahContext.Karmand.Single(k => k.User.ID == user.ID).ID);

            // Deleting the user takes the employee, the role rows, the user's setting rows and the
            // user itself with it.
            karmand.DeleteUser();
            Assert.False(ForooshgahContext.Karmand.Any(k => k.ID == karmand.ID));
            Assert.False(ForooshgahContext.UserRole.Any(r => r.UserID == user.ID));
            Assert.False(ForooshgahContext.UserSetting.Any(u => u.UserID == user.ID));
            Assert.Null(Shop.Reload<User>(user));
            // A user that does not exist has no role, and GetRole gives null rather than throwing.
            Assert.Null(new User { ID = -1 }.GetRole());
        }

        [Fact]
        public void EmployeeChecksCoverNamesDatesRolesAndTheLogin()
        {
            var user = new User { Password = "a" };
            // The argument is the confirmation; "b" against password "a" fails, and the missing
            // name fails too.
            user.Validation("b");
            Assert.Equal(("Required", "کلمه عبور و تکرار آن یکسان نمی باشد"), (user.PropertyErrors["Name"], user.PropertyErrors["Password"]));
            user.Name = "x";
            user.Validation("a");
            // With a name and a matching confirmation the user is valid.
            Assert.True(user.IsValid);

            var sayer = Karmand("pw", "pw");
            sayer.Sayer = true;
            sayer.TarikhTaahol = MercuryContext.CurrentDate.Value.AddDays(1);
            sayer.Nam = "";
            // The helper makes a cashier, so Sayer conflicts with it; a blank name and a marriage
            // date of tomorrow fail as well, and all three errors are recorded by one save.
            Assert.Throws<Refused>(sayer.Save);
            Assert.Equal(new[] { "Required", "تاریخ ازدواج نمی تواند از تاریخ جاری بزرگتر باشد.", "در صورتیکه سایر انتخاب شود، امکان انتخاب صندوقدار و فروشنده وجود ندارد." },
                new[] { "Nam", "TarikhTaahol", "Sayer" }.Select(p => sayer.PropertyErrors[p]));

            var aval = Karmand("pw", "pw");
            aval.SaveUser();
            aval.Confirm();
            var tekrari = Karmand("pw", "pw");
            tekrari.User.Name = aval.User.Name;
            // Validate records the errors without throwing, so they are read directly.
            tekrari.Validate();
            Assert.Equal("نام کاربری نمی تواند تکراری باشد.", tekrari.User.PropertyErrors["Name"]);
            var ghalat = Karmand("pw", "pp");
            ghalat.Validate();
            Assert.Equal("کلمه عبور و تکرار آن یکسان نمی باشد", ghalat.User.PropertyErrors["Password"]);
            // No login and no cashier flag: Peyk and Sayer together then save, since Sayer
            // excludes only cashier and salesperson.
            var peyk = Karmand(null, "x", sandooghdar: false);
            peyk.User = null;
            peyk.Peyk = true;
            peyk.Sayer = true;
            peyk.Save();
            Assert.Equal((true, true), (Shop.Reload<Karmand>(peyk).Peyk, Shop.Reload<Karmand>(peyk).Sayer));
        }

        [Fact]
        public void SettingsAreValidatedStoredAndReadBack()
        {
            Shop.LogIn();
            var sanad = ForooshgahContext.SanadSettings;
            // Settings are shared by the whole collection, so each one touched is copied here and
            // restored in finally.
            var (maliat, avarez) = (sanad.DarsadMaliat, sanad.DarsadAvarez);
            var shomareh = ForooshgahContext.ShomarehSanadSettings;
            var (manual, az, ta) = (shomareh.ManualRange, shomareh.AzShomarehSanad, shomareh.TaShomarehSanad);
            var anbarSettings = ForooshgahContext.AnbarSettings;
            var (takAnbareh, pishfarz) = (anbarSettings.TakAnbareh, anbarSettings.AnbarPishfarzID);
            var omoomi = ForooshgahContext.OmoomiSettings;
            var sodoor = omoomi.SodoorAvvalDorehAvailable;
            try
            {
                // Percentages are held as fractions: 5 is taken as 500% and 1.5 as 150%, both over
                // the limit of 100, while 0.06 and 0.03 pass.
                sanad.DarsadMaliat = 5;
                sanad.DarsadAvarez = 1.5m;
                sanad.Validate();
                Assert.Equal(("درصد مالیات نمی تواند از 100 بیشتر باشد.", "درصد عوارض نمی تواند از 100 بیشتر باشد."), (sanad.PropertyErrors["DarsadMaliat"], sanad.PropertyErrors["DarsadAvarez"]));
                sanad.DarsadMaliat = 0.06m;
                sanad.DarsadAvarez = 0.03m;
                sanad.Validate();
                Assert.True(sanad.IsValid);
                sanad.Save();

                // From 500 to 100 is refused because the start is above the end.
                shomareh.AzShomarehSanad = 500;
                shomareh.TaShomarehSanad = 100;
                shomareh.Validate();
                Assert.Equal("'از شماره' نمی تواند از 'تا شماره' بیشتر باشد", shomareh.PropertyErrors["AzShomarehSanad"]);
                // In manual range mode the span must be at least 1000000: 500 to 500000 spans
                // 499500 and is refused, 500 to 2000000 spans 1999500 and passes.
                shomareh.ManualRange = true;
                shomareh.TaShomarehSanad = 500000;
                shomareh.Validate();
                Assert.Equal("اختلاف از و تا نمی تواند از 1000000 کمتر باشد", shomareh.PropertyErrors["AzShomarehSanad"]);
                shomareh.TaShomarehSanad = 2000000;
                shomareh.Validate();
                Assert.True(shomareh.IsValid);
                // A confirmed sale makes sure the last sales invoice number is set before the
                // settings are saved.
                Shop.FactorForoosh(Shop.Anbar(), Shop.ShakhsHaghighi(), (Shop.Kala(1000), 1)).Confirm();
                var akharin = ForooshgahContext.SanadStates.AkharinShomarehFactorForoosh;
                shomareh.Save();
                // Saving the numbering settings leaves the last issued invoice number as it was.
                Assert.Equal(akharin, ForooshgahContext.SanadStates.AkharinShomarehFactorForoosh);

                var anbar = Shop.Anbar();
                anbarSettings.TakAnbareh = true;
                anbarSettings.AnbarPishfarzID = anbar.ID;
                // SaveSettings stores shared settings, kept under user 0, that every user reads.
                MercuryContext.CurrentSession.SaveSettings(anbarSettings);
                omoomi.SodoorAvvalDorehAvailable = true;
                MercuryContext.CurrentSession.SaveSettings(omoomi);
                var hadenesab = new SanadMaliatSettings { MablaghHadenesabMoamelat = 1000000 };
                MercuryContext.CurrentSession.SaveSettings(hadenesab);

                // Dropping the session and the cached settings makes the reads below load the rows
                // just written.
                MercuryContext.ResetSession();
                Assert.True(ForooshgahContext.SodoorAvvalDorehAvailable);
                Assert.Equal(1000000, MercuryContext.CurrentSession.GetSettings<SanadMaliatSettings>().MablaghHadenesabMoamelat);
                Assert.Equal(ForooshgahContext.DorehMaliFaal.First().ID, ForooshgahContext.MaliStates.DorehMaliFaal);
                Assert.Equal((0.06m, 0.03m), (ForooshgahContext.SanadSettings.DarsadMaliat, ForooshgahContext.SanadSettings.DarsadAvarez));
                Assert.Equal((true, 500, 2000000), (ForooshgahContext.ShomarehSanadSettings.ManualRange, ForooshgahContext.ShomarehSanadSettings.AzShomarehSanad, ForooshgahContext.ShomarehSanadSettings.TaShomarehSanad));
                var factor = new FactorForoosh();
                factor.AfterCreation();
                // With single-warehouse mode on, a new invoice takes the default warehouse.
                Assert.Equal(anbar.ID, factor.Anbar.ID);
                // Under the manual range, a number one past the end of 2000000 is refused.
                factor.ShomarehSanad = 2000001;
                factor.CustomValidate();
                Assert.Equal("شماره سند نمی تواند از 2000000 بیشتر باشد", factor.PropertyErrors["ShomarehSanad"]);
            }
            finally
            {
                (sanad.DarsadMaliat, sanad.DarsadAvarez) = (maliat, avarez);
                // Each restored object is saved again, and the final reset drops the cached copies
                // so later tests read the restored rows.
                MercuryContext.CurrentSession.SaveSettings(sanad);
                (shomareh.ManualRange, shomareh.AzShomarehSanad, shomareh.TaShomarehSanad) = (manual, az, ta);
                MercuryContext.CurrentSession.SaveSettings(shomareh);
                (anbarSettings.TakAnbareh, anbarSettings.AnbarPishfarzID) = (takAnbareh, pishfarz);
                MercuryContext.CurrentSession.SaveSettings(anbarSettings);
                omoomi.SodoorAvvalDorehAvailable = sodoor;
                MercuryContext.CurrentSession.SaveSettings(omoomi);
                MercuryContext.ResetSession();
            }
        }

        [Fact]
        public void PartyBalanceSumsOpeningAndConfirmedDocumentsOfThePartyInTheBranch()
        {
            var sandooghdar = Shop.LogIn();
            var shakhs = Shop.ShakhsHaghighi();
            Assert.Equal(0, shakhs.Mandeh);
            var doreh = ForooshgahContext.DorehMaliFaal.First();
            shakhs.MandehAvvalDoreh = 500;
            AvvalDorehTarafHesab.CreatingAvvalDorehTarafHesab(doreh, doreh, shakhs);
            // An opening balance of 500 owed to the party shows as -500.
            Assert.Equal(-500, shakhs.Mandeh);
            // Three units at 1000 add 3000: -500 + 3000 = 2500.
            Shop.FactorForoosh(Shop.Anbar(), shakhs, (Shop.Kala(1000), 3)).Confirm();
            var bazPardakht = Shop.DaryaftPardakht<Pardakht>(sandooghdar, shakhs);
            Shop.RadifDaryaftPardakht(bazPardakht, NoeVajh.Naghdi, 300);
            // This payment is only saved, not confirmed, so the balance stays 2500.
            bazPardakht.Save();
            Assert.Equal(2500, shakhs.Mandeh);
            var pardakht = Shop.DaryaftPardakht<Pardakht>(sandooghdar, shakhs);
            Shop.RadifDaryaftPardakht(pardakht, NoeVajh.Naghdi, 300);
            pardakht.Confirm();
            var daryaft = Shop.DaryaftPardakht<Daryaft>(sandooghdar, shakhs);
            Shop.RadifDaryaftPardakht(daryaft, NoeVajh.Naghdi, 1900);
            daryaft.Confirm();
            // A confirmed payment of 300 and a confirmed receipt of 1900 give 2500 + 300 - 1900 =
            // 900.
            Assert.Equal(900, shakhs.Mandeh);
            Shop.FactorKharid(shakhs, Shop.Anbar(), (Shop.Kala(100), 1, 1000)).Confirm();
            // A purchase of one unit at 1000 from the party gives 900 - 1000 = -100.
            Assert.Equal(-100, shakhs.Mandeh);
            var emrooz = MercuryContext.CurrentDate.Value;
            var kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, emrooz, shakhs.ID, 1);
            // From the period start to today: debits 3000 + 300 = 3300, credits 1900 + 1000 =
            // 2900, opening credit 500, so 0 - 500 + 3300 - 2900 = -100.
            Assert.Equal((3300m, 2900m, 0m, 500m, -100m), (kholaseh.BedehkariTeyDoreh, kholaseh.BestankariTeyDoreh, kholaseh.BedehkariAvalDoreh, kholaseh.BestankariAvalDoreh, kholaseh.MandehTajamoeiPayanDoreh));
            Assert.Equal((shakhs.ID, shakhs.Nam + " " + shakhs.NamKhanevadegi), (kholaseh.TarafHesabID, kholaseh.OnvanTarafHesab));
            kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(emrooz.AddDays(1), emrooz.AddDays(2), shakhs.ID, 1);
            // A window after today holds no movement, so everything earlier moves into the opening
            // figures: debit 3300, credit 500 + 2900 = 3400, closing still -100.
            Assert.Equal((0m, 0m, 3300m, 3400m, -100m), (kholaseh.BedehkariTeyDoreh, kholaseh.BestankariTeyDoreh, kholaseh.BedehkariAvalDoreh, kholaseh.BestankariAvalDoreh, kholaseh.MandehTajamoeiPayanDoreh));
            kholaseh = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, emrooz.AddDays(-1), shakhs.ID, 1);
            // A window ending yesterday holds only the opening balance of -500.
            Assert.Equal(-500m, kholaseh.MandehTajamoeiPayanDoreh);
            // With 2 as the last argument the full window ends at -500, the opening balance alone.
            Assert.Equal(-500, ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, emrooz, shakhs.ID, 2).MandehTajamoeiPayanDoreh);
            // An unknown party gives null, not a zero summary.
            Assert.Null(ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(doreh.TarikhShoro.Value, emrooz, -1, 1));
        }

        [Fact]
        public void PersonAndCompanyChecksFollowTheValidationSettings()
        {
            var shakhs = new ShakhsHaghighi();
            shakhs.AfterCreation();
            shakhs.Nam = "رضا";
            shakhs.CodeMeli = "12345";
            shakhs.Telephone = "123456789012";
            shakhs.TelephoneHamrah = "09a";
            shakhs.CodePosti = "123";
            shakhs.TarikhTavalod = MercuryContext.CurrentDate.Value.AddDays(1);
            // One save records each of the six errors below, one per property.
            Assert.Throws<Refused>(shakhs.Save);
            // National code 12345 and postal code 123 need 10 digits, the 12-digit phone exceeds
            // 11, "09a" is not a number, and the birth date is tomorrow.
            Assert.Equal(new[] { "Required", "باید 10 رقم باشد", "نمی تواند بیش از 11 رقم باشد", "باید عدد باشد", "باید 10 رقم باشد", "تاریخ تولد نمی تواند از تاریخ جاری بزرگتر باشد" },
                new[] { "NamKhanevadegi", "CodeMeli", "Telephone", "TelephoneHamrah", "CodePosti", "TarikhTavalod" }.Select(p => shakhs.PropertyErrors[p]));

            var sherkat = new ShakhsHoghooghi();
            sherkat.AfterCreation();
            sherkat.Nam = "شرکت " + Shop.Next();
            sherkat.ShomarehEghtesadi = "512345678901";
            sherkat.Telephone = "123456789";
            sherkat.ShomarehSabt = "1234567";
            Assert.Throws<Refused>(sherkat.Save);
            // A company's economic number must start with 4, its 9-digit phone exceeds 8, and the
            // 7-digit registration number exceeds 6.
            Assert.Equal(new[] { "باید با عدد 4 شروع شود", "نمی تواند بیش از 8 رقم باشد", "نمی تواند بیش از 6 رقم باشد" },
                new[] { "ShomarehEghtesadi", "Telephone", "ShomarehSabt" }.Select(p => sherkat.PropertyErrors[p]));
            // A 16-digit economic number starting with 4 and an 8-digit phone pass.
            sherkat = new ShakhsHoghooghi { Nam = "شرکت " + Shop.Next(), ShomarehEghtesadi = "4123456789012345", Telephone = "12345678", NoeFaaliyat = NoeFaaliyat.Moshtari };
            sherkat.Save();
            Assert.Equal("4123456789012345", Shop.Reload<ShakhsHoghooghi>(sherkat).ShomarehEghtesadi);

            var settings = ForooshgahContext.ValidationSettings;
            var (codeMeliEjbari, controlHamrah) = (settings.CodeMeliEjbari, settings.ControlTelephoneHamrahTekrari);
            try
            {
                var hamrah = "09" + (100000000 + Shop.Next());
                var aval = Shop.ShakhsHaghighi();
                aval.TelephoneHamrah = hamrah;
                aval.Save();
                settings.CodeMeliEjbari = true;
                settings.ControlTelephoneHamrahTekrari = true;
                // With both settings on, a second person with the same mobile is refused, and the
                // national code becomes required.
                var dovom = new ShakhsHaghighi { Nam = "سارا", NamKhanevadegi = "دوم", TelephoneHamrah = hamrah };
                Assert.Equal("تلفن همراه نمی تواند تکراری باشد.", Error(dovom, dovom.Save, "TelephoneHamrah"));
                Assert.Equal("Required", dovom.PropertyErrors["CodeMeli"]);
                // A national code of 0 lets aval save while the code is required.
                aval.CodeMeli = "0";
                aval.Save();
                settings.CodeMeliEjbari = false;
                settings.ControlTelephoneHamrahTekrari = false;
                dovom = new ShakhsHaghighi { Nam = "سارا", NamKhanevadegi = "دوم", TelephoneHamrah = hamrah, CodeMeli = "0" };
                // With both settings off, the same mobile and no real national code save.
                dovom.Save();
            }
            finally { (settings.CodeMeliEjbari, settings.ControlTelephoneHamrahTekrari) = (codeMeliEjbari, controlHamrah); }
        }

        [Fact]
        public void PartyGroupTreeHoldsSubgroupsAndParties()
        {
            var rishe = new GoroohTarafHesab { Code = Shop.Next(), Onvan = "مشتریان" };
            rishe.Save();
            var zir = new GoroohTarafHesab { Code = Shop.Next(), Onvan = "عمده", GoroohPedar = rishe };
            zir.Save();
            var shakhs = Shop.ShakhsHaghighi();
            shakhs.Gorooh = zir;
            shakhs.Save();
            var khandeh = Shop.Reload<GoroohTarafHesab>(rishe);
            Assert.Equal(new[] { zir.ID }, khandeh.ZeirGorohha.Select(g => g.ID));
            // The reloaded root reaches the party through its subgroup's TarafHesabHa.
            Assert.Equal(new[] { shakhs.ID }, khandeh.ZeirGorohha[0].TarafHesabHa.Select(t => t.ID));
            var binam = new GoroohTarafHesab { Code = Shop.Next() };
            // A party group without a title is refused with RequiredError.
            Assert.Equal(EntityObject.RequiredError, Error(binam, binam.Save, "Onvan"));
        }

    }
}
