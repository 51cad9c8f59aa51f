// The host shell's part, in one short program: connect, migrate, log the cashier in, record a sales invoice of two
// products, settle it in cash with the DaryaftNaghdi command, and print the invoice and the stock.
using System;
using System.Linq;
using Forooshgah;
using Mercury.Framework;
using Npgsql;

var database = new NpgsqlConnectionStringBuilder(MercuryContext.ConnectionString).Database;
DatabaseMigrator.MigrateToLatest(database, forceMigrate: true);

// The cashier signs in: the supervisor's cash desk.
ForooshgahContext.LoggedInSandooghdar = ForooshgahContext.Sandooghdar.First(karmand => karmand.ID == 4);
var sanadSettings = ForooshgahContext.SanadSettings;
sanadSettings.ShomarehSanadAutomatic = true;
MercuryContext.CurrentSession.SaveSettings(sanadSettings);

// Master data the invoice needs: a unit, a warehouse and two products.
var vahed = ForooshgahContext.VahedKala.FirstOrDefault(v => v.Onvan == "عدد");
if (vahed == null)
{
    vahed = new VahedKala { Code = 1, Onvan = "عدد" };
    vahed.Save();
}
var anbar = ForooshgahContext.Anbar.FirstOrDefault(a => a.Onvan == "انبار مرکزی");
if (anbar == null)
{
    anbar = new Anbar { Code = 1, Onvan = "انبار مرکزی" };
    anbar.Save();
}
Kala Product(int code, string onvan, decimal gheymatForoosh)
{
    var kala = ForooshgahContext.Kala.FirstOrDefault(k => k.Code == code);
    if (kala != null)
        return kala;
    kala = new Kala { Code = code, Onvan = onvan, Vahed = vahed, VahedAnbar = vahed, ZaribTabdilVahed = 1, GheymatForoosh = gheymatForoosh, Barcode = "" };
    kala.AfterCreation();
    kala.Save();
    return kala;
}
var chai = Product(101, "چای", 120000);
var ghand = Product(102, "قند", 45000);

// The invoice, as the host records it: create, set the lines, confirm.
var factor = new FactorForoosh();
factor.AfterCreation();
factor.Anbar = anbar;
foreach (var (kala, meghdar) in new[] { (chai, 2m), (ghand, 3m) })
{
    var radif = new RadifFactorForoosh();
    factor.Radifha.Add(radif);
    radif.Kala = kala;
    radif.Meghdar = meghdar;
}
factor.Confirm();

// The DaryaftNaghdi command (PreAction ConfirmAndSave): its receipt is saved and confirmed.
var daryaft = factor.DaryaftNaghdi();
daryaft.Save();
daryaft.Confirm();

Console.WriteLine($"Invoice {factor.ShomarehSanad} ({factor.TarikhShamsi})");
foreach (var radif in factor.Radifha)
    Console.WriteLine($"  {radif.Kala.Onvan}: {radif.Meghdar:0.##} x {radif.BahayeVahed:0} = {radif.BahayeKol:0}");
Console.WriteLine($"Total {factor.JamBahayeKol:0}, tax {factor.JamMaliat:0}, duties {factor.JamAvarez:0}, payable {factor.SarJam:0}");
Console.WriteLine($"Received in cash {daryaft.Majmoo:0}; remaining balance {factor.Mandeh:0}");
foreach (var kala in new[] { chai, ghand })
{
    var mojoodi = ForooshgahContext.MojoodiAnbar.Where(m => m.KalaID == kala.ID && m.AnbarID == anbar.ID).Select(m => m.Mojoodi).ToList().Sum();
    Console.WriteLine($"Stock of {kala.Onvan} in {anbar.Onvan}: {mojoodi:0.##}");
}
