-- Forooshgah database migration (PostgreSQL). Run by DatabaseMigrator.MigrateToLatest after the tables of the
-- mapping are brought up to date. Re-runnable: the seed rows are inserted only where missing and the views are
-- dropped and created anew.

CREATE SCHEMA IF NOT EXISTS dbo;

-- ---------------------------------------------------------------------------------------------------------------
-- Seed rows for the IDs and codes the code names.
-- ---------------------------------------------------------------------------------------------------------------

-- Parties: 1, 2 and 99999 walk-in customer and supplier, 3 the central cash box, 4 the supervisor.
INSERT INTO dbo.TarafHesab (ID, Type, Nam, NamKhanevadegi, Vazeyat, NoeFaaliyat, Sandooghdar, Sarparast) VALUES
  (1, 'ShakhsHaghighi', 'مشتری', 'متفرقه', 1, 1, NULL, NULL),
  (2, 'ShakhsHaghighi', 'تامین کننده', 'متفرقه', 1, 2, NULL, NULL),
  (3, 'Karmand', 'صندوق', 'مرکزی', 1, NULL, TRUE, NULL),
  (4, 'Karmand', 'سرپرست', '', 1, NULL, TRUE, TRUE),
  (99999, 'ShakhsHaghighi', 'متفرقه', '', 1, 3, NULL, NULL)
ON CONFLICT (ID) DO NOTHING;

-- The branch (VahedSenfi 1), the local currency (Arz 1) and the sale types 1-3 (prices GheymatForoosh, GheymatOmdeh, GheymatHamkar).
INSERT INTO dbo.VahedSenfi (ID, Nam) VALUES (1, 'فروشگاه') ON CONFLICT (ID) DO NOTHING;
INSERT INTO dbo.Arz (ID, Onvan, Nerkh) VALUES (1, 'ریال', 1) ON CONFLICT (ID) DO NOTHING;
INSERT INTO dbo.NoeForoosh (ID, Onvan, NoeGheymat) VALUES
  (1, 'فروش عادی', 1),
  (2, 'فروش عمده', 2),
  (3, 'فروش همکار', 3)
ON CONFLICT (ID) DO NOTHING;

-- Warehouse slip types by code; 5 is the opening-stock slip, which sets the stock of a new period to the carried
-- quantity (Voroodi 0; SanadAnbar.AfterConfirm counts it as an addition while a single fiscal period exists).
INSERT INTO dbo.NoeSanadAnbar (ID, Onvan, Code, Voroodi, Systemi) VALUES
  (1, 'حواله انتقال', 'HavalehEnteghal', -1, TRUE),
  (2, 'رسید انتقال', 'ResidEnteghal', 1, TRUE),
  (3, 'کسری انبارگردانی', 'KasriAnbarGardani', -1, TRUE),
  (4, 'سرک انبارگردانی', 'SarakAnbarGardani', 1, TRUE),
  (5, 'افتتاحیه انبار', 'EftetahiyehAnbar', 0, TRUE)
ON CONFLICT (ID) DO NOTHING;

-- The ledger accounts the automatic vouchers use.
INSERT INTO dbo.HesabMoein (ID, Onvan, Moein) VALUES
  (1, 'بانک', 1),
  (2, 'صندوق', 2),
  (3, 'بانک عامل', 3),
  (4, 'حسابهای دریافتنی موقت', 4),
  (5, 'اسناد در جریان وصول', 5),
  (6, 'حسابهای دریافتنی تجاری', 6),
  (7, 'دریافتنی های موقت', 7),
  (8, 'حسابهای پرداختنی کوتاه مدت', 8),
  (9, 'اسناد پرداختنی', 9),
  (10, 'حسابهای پرداختنی موقت', 10),
  (11, 'حسابهای دریافتنی کوتاه مدت', 11),
  (12, 'درآمد فروش', 12),
  (13, 'هزینه تنزلات پرداخت', 13)
ON CONFLICT (ID) DO NOTHING;

-- The active fiscal period: the current Jalali year, from Nowruz (21 March) to the day before the next one.
INSERT INTO dbo.DorehMali (ID, Onvan, TarikhShoro, TarikhPayan, Vaziyat)
SELECT 1, 'دوره مالی جاری', nowruz, nowruz + interval '1 year' - interval '1 second', TRUE
FROM (SELECT make_date(extract(year FROM current_date - 79)::int, 3, 21)::timestamp AS nowruz) AS start
ON CONFLICT (ID) DO NOTHING;

-- Shared settings: new documents take branch 1 and the active period.
INSERT INTO dbo.UserSetting (UserID, Name, Value)
SELECT 0, name, value FROM (VALUES
  ('ShobehUserSettings', '{"ShobehJari":1}'),
  ('DorehMaliUserSettings', '{"DorehMaliJari":1}'),
  ('MaliStates', '{"DorehMaliFaal":1}')) AS seed(name, value)
WHERE NOT EXISTS (SELECT 1 FROM dbo.UserSetting s WHERE s.UserID = 0 AND s.Name = seed.name);

-- The supervisor's login (user sarparast, password 1234) while desk 4 has none, stored as Karmand.SaveUser stores one:
-- the user, the desk's User column and the user's own current period, the active one.
WITH sarparast AS (
  INSERT INTO dbo.Users (Name, Password)
  SELECT 'sarparast', '1234' WHERE EXISTS (SELECT 1 FROM dbo.TarafHesab WHERE ID = 4 AND "User" IS NULL)
  RETURNING ID),
karmand AS (UPDATE dbo.TarafHesab SET "User" = sarparast.ID FROM sarparast WHERE TarafHesab.ID = 4)
INSERT INTO dbo.UserSetting (UserID, Name, Value)
SELECT sarparast.ID, 'DorehMaliUserSettings', '{"DorehMaliJari":' || d.ID || '}'
FROM sarparast, (SELECT ID FROM dbo.DorehMali WHERE Vaziyat ORDER BY ID LIMIT 1) d;

-- Identity sequences moved past the seeded IDs.
SELECT setval(pg_get_serial_sequence('dbo.tarafhesab', 'id'), (SELECT max(ID) FROM dbo.TarafHesab));
SELECT setval(pg_get_serial_sequence('dbo.vahedsenfi', 'id'), (SELECT max(ID) FROM dbo.VahedSenfi));
SELECT setval(pg_get_serial_sequence('dbo.arz', 'id'), (SELECT max(ID) FROM dbo.Arz));
SELECT setval(pg_get_serial_sequence('dbo.noeforoosh', 'id'), (SELECT max(ID) FROM dbo.NoeForoosh));
SELECT setval(pg_get_serial_sequence('dbo.noesanadanbar', 'id'), (SELECT max(ID) FROM dbo.NoeSanadAnbar));
SELECT setval(pg_get_serial_sequence('dbo.hesabmoein', 'id'), (SELECT max(ID) FROM dbo.HesabMoein));
SELECT setval(pg_get_serial_sequence('dbo.dorehmali', 'id'), (SELECT max(ID) FROM dbo.DorehMali));

-- The Jalali date yyyy/MM/dd of a timestamp (Sanad.TarikhShamsi is only filled when numbering is automatic); the tax and
-- report views use it.
CREATE OR REPLACE FUNCTION dbo.GozareshTarikhShamsi(t timestamp) RETURNS varchar LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE gy int; g2 int; gm int; gd int; days int; jy int; jm int; jd int; g_d int[] := ARRAY[0,31,59,90,120,151,181,212,243,273,304,334];
BEGIN
  IF t IS NULL THEN RETURN NULL; END IF;
  gy := extract(year FROM t); gm := extract(month FROM t); gd := extract(day FROM t);
  g2 := gy + (CASE WHEN gm > 2 THEN 1 ELSE 0 END);
  days := 355666 + 365 * gy + (g2 + 3) / 4 - (g2 + 99) / 100 + (g2 + 399) / 400 + gd + g_d[gm];
  jy := -1595 + (33 * (days / 12053)); days := days % 12053;
  jy := jy + (4 * (days / 1461)); days := days % 1461;
  IF days > 365 THEN jy := jy + ((days - 1) / 365); days := (days - 1) % 365; END IF;
  IF days < 186 THEN jm := 1 + days / 31; jd := 1 + days % 31; ELSE jm := 7 + (days - 186) / 30; jd := 1 + (days - 186) % 30; END IF;
  RETURN lpad(jy::text, 4, '0') || '/' || lpad(jm::text, 2, '0') || '/' || lpad(jd::text, 2, '0');
END $$;

-- ==== Tax (TTMS export) ====
-- One row per goods line of the invoices in a tax report (RadifSanadMaliat.FactorID), with the party's tax fields.
-- MablaghGozaresh is the line before its discount (BahayeKol + Takhfif); MablaghTakhfif the discount; Bargashti 1 for returns.
-- NoeKharidar / NoeForooshandeh: 1 natural person, 2 company (as NoeSherkat); NoeKharid / NoeMaliatKharidar: the party's NoeMaliat.
DROP VIEW IF EXISTS dbo.MaliatRadifView CASCADE;
CREATE VIEW dbo.MaliatRadifView AS
SELECT r.ID, rm.SanadMaliatID, s.Type AS NoeFactor,
  row_number() OVER (PARTITION BY rm.SanadMaliatID, s.Type IN ('FactorForoosh', 'BargashtAzForoosh') ORDER BY s.Tarikh, s.ID, r.ID) AS Radif,
  k.Onvan,
  CASE WHEN s.Type IN ('BargashtAzForoosh', 'OdatKharid') THEN 1 ELSE 0 END AS Bargashti,
  round(coalesce(r.BahayeKol, 0) + coalesce(r.Takhfif, 0)) AS MablaghGozaresh,
  round(coalesce(r.Maliat, 0)) AS JamMaliat,
  round(coalesce(r.Avarez, 0)) AS JamAvarez,
  round(coalesce(r.Takhfif, 0)) AS MablaghTakhfif,
  CASE WHEN t.Type = 'ShakhsHoghooghi' THEN 2 ELSE 1 END AS NoeTarafHesab,
  t.NoeMaliat,
  t.CodePosti,
  coalesce(t.PishShomareh, sh.PishShomareh) AS PishCodeShahrestan,
  t.Telephone, t.Adress, t.Nam,
  CASE WHEN t.Type = 'ShakhsHoghooghi' THEN t.Nam ELSE t.NamKhanevadegi END AS NamSherkatNamKhanevadegi,
  t.ShomarehEghtesadi,
  coalesce(t.CodeMeli, t.ShenasehMelli) AS CodeMeli,
  os.CodeVezaratDaraei AS CodeOstan,
  sh.CodeVezaratDaraei AS CodeShahr,
  s.ShomarehSanad,
  coalesce(s.TarikhShamsi, dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi
FROM dbo.RadifSanadMaliat rm
JOIN dbo.Sanad s ON s.ID = rm.FactorID
JOIN dbo.RadifSanad r ON r.SanadID = s.ID AND r.KalaID IS NOT NULL
JOIN dbo.Kala k ON k.ID = r.KalaID
LEFT JOIN dbo.TarafHesab t ON t.ID = coalesce(s.MoshtariID, s.TaminKonandehID)
LEFT JOIN dbo.MahalJoghrafiaei sh ON sh.ID = t.ShahrID
LEFT JOIN dbo.MahalJoghrafiaei os ON os.ID = sh.OstanID;

DROP VIEW IF EXISTS dbo.MaliatForooshView CASCADE;
CREATE VIEW dbo.MaliatForooshView AS
SELECT ID, SanadMaliatID, Radif, Onvan, Bargashti, MablaghGozaresh, JamMaliat, JamAvarez, MablaghTakhfif,
  NoeTarafHesab AS NoeKharidar, CodePosti, PishCodeShahrestan, Telephone, Adress, Nam, NamSherkatNamKhanevadegi,
  ShomarehEghtesadi, CodeMeli, NoeMaliat AS NoeKharid, CodeOstan, CodeShahr, ShomarehSanad, TarikhShamsi
FROM dbo.MaliatRadifView WHERE NoeFactor IN ('FactorForoosh', 'BargashtAzForoosh');

DROP VIEW IF EXISTS dbo.MaliatKharidView CASCADE;
CREATE VIEW dbo.MaliatKharidView AS
SELECT ID, SanadMaliatID, Radif, Onvan, Bargashti, MablaghGozaresh, JamMaliat, JamAvarez, MablaghTakhfif,
  NoeTarafHesab AS NoeForooshandeh, CodePosti, PishCodeShahrestan, Telephone, Adress, Nam, NamSherkatNamKhanevadegi,
  ShomarehEghtesadi, CodeMeli, NoeMaliat AS NoeMaliatKharidar, CodeOstan, CodeShahr, ShomarehSanad, TarikhShamsi
FROM dbo.MaliatRadifView WHERE NoeFactor IN ('FactorKharid', 'OdatKharid');
-- ==== Purchases ====
-- The receipts and payments of an invoice (SanadKala.DaryaftPardakhts, FactorKharid.GetPreviewLists): one row per
-- settlement row that names the invoice and per receipt or payment of that settlement. ID: twice the settlement
-- row's ID, plus 1 for the payment side.
DROP VIEW IF EXISTS dbo.AsnadDaryaftPardakhtForFactorView CASCADE;
CREATE VIEW dbo.AsnadDaryaftPardakhtForFactorView AS
SELECT radif.ID * 2 + side.Pardakht AS ID,
       sanad.ShomarehSanad,
       sanad.NoeSanad,
       CAST(sanad.Majmoo AS integer) AS Majmoo,
       tasvieh.ID AS SanadTasviehID,
       radif.FactorID,
       COALESCE(sanad.DorehMaliID, 0) AS DorehMaliID,
       COALESCE(sanad.ShobehID, 0) AS ShobehID
FROM dbo.RadifSanad radif
JOIN dbo.Sanad tasvieh ON tasvieh.ID = radif.SanadID AND tasvieh.Type = 'SanadTasvieh'
CROSS JOIN (VALUES (0), (1)) AS side(Pardakht)
JOIN dbo.Sanad sanad ON sanad.ID = CASE side.Pardakht WHEN 0 THEN tasvieh.SanadDaryaftID ELSE tasvieh.SanadPardakhtID END
WHERE radif.Type = 'RadifSanadTasvieh' AND radif.FactorID IS NOT NULL;
-- ==== Reports ====
-- Read-only views behind the report entities. Stock movements count only confirmed documents that are not
-- cancelled (State 13 = Abtal); quantities of purchases and purchase returns are in warehouse units
-- (× ZaribTabdilVahed, as SanadKala.IncreaseMojoodi/DecreaseMojoodi book them). Cost is Kala.GheymatMianginKharid.

-- The titles of NoeSanad (NoeSanadLocalizer, else the enum's own caption) and of EntityState.
CREATE OR REPLACE FUNCTION dbo.GozareshOnvanNoeSanad(n int) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT (ARRAY['فاکتور فروش','پیش فاکتور','برگشت از فروش','فاکتور خرید','مرجوعی خرید','سند تسویه','دریافت','پرداخت','سند انبار',
    'سند انبارگردانی','بانک به بانک','شارژ صندوق','صندوق به صندوق مرکزی','بانک به صندوق','صندوق به بانک','سند حساب صندوقدار',
    'شارژ از صندوق','سند انتقالی','پرداخت به مشتری','پرداخت به تامین کننده','پرداخت به سایر','پرداخت از تسویه','سند هزینه',
    'دریافت از مشتری','دریافت از تامین کننده','دریافت از سایر','دریافت از تسویه','سند درآمد','سفارش','دریافت امانی','دفترچه اقساطی'])[n]::varchar $$;
CREATE OR REPLACE FUNCTION dbo.GozareshOnvanState(n int) RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
  SELECT (CASE WHEN n = 13 THEN 'ابطال شده' WHEN n = 9 THEN 'تایید شده' ELSE 'ثبت شده' END)::varchar $$;

-- Stock movements: one row per goods line of a confirmed, not cancelled invoice, return or warehouse slip.
DROP VIEW IF EXISTS dbo.GozareshGardeshKala CASCADE;
CREATE VIEW dbo.GozareshGardeshKala AS
SELECT r.ID AS RadifID, r.KalaID, s.AnbarID, s.ID AS SanadID, s.Type, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi, s.DorehMaliID, s.ShobehID, s.SandooghdarID,
       coalesce(s.MoshtariID, s.TaminKonandehID) AS TarafHesabID, (n.Code = 'EftetahiyehAnbar') AS Eftetahieh, n.Code AS CodeNoeSanadAnbar,
       coalesce(r.Meghdar, 0) * (CASE WHEN s.Type IN ('FactorKharid', 'OdatKharid') THEN coalesce(nullif(k.ZaribTabdilVahed, 0), 1) ELSE 1 END)
         * (CASE WHEN s.Type IN ('FactorKharid', 'BargashtAzForoosh') THEN 1 WHEN s.Type IN ('FactorForoosh', 'OdatKharid') THEN -1
                 ELSE coalesce(s.Voroodi, 0) END) AS Meghdar,
       coalesce(r.BahayeVahed, 0) AS BahayeVahed, coalesce(r.BahayeKol, 0) AS BahayeKol,
       coalesce(r.BahayeKolBaEzafatVaKosoor, r.BahayeKol, 0) AS BahayeKolNahaei, coalesce(k.GheymatMianginKharid, 0) AS GheymatMianginKharid
FROM dbo.RadifSanad r
JOIN dbo.Sanad s ON s.ID = r.SanadID
JOIN dbo.Kala k ON k.ID = r.KalaID
LEFT JOIN dbo.NoeSanadAnbar n ON n.ID = s.NoeSanadAnbarID
WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh', 'FactorKharid', 'OdatKharid', 'SanadAnbar')
  AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13;

-- Documents and their lines.
DROP VIEW IF EXISTS dbo.AsnadView CASCADE;
CREATE VIEW dbo.AsnadView AS
SELECT s.ID, s.ID AS SanadID, s.NoeSanad, s.ShomarehSanad::varchar AS ShomarehSanad, nf.Onvan AS NoeForoosh, s.Tarikh,
       coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi,
       trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')) AS NamTarafMoghabel, s.VazeyatTasvieh,
       coalesce(s.JamBahayeKol, 0) AS JamBahayeKol, coalesce(s.JamMaliat, 0) AS JamMaliat, coalesce(s.JamAvarez, 0) AS JamAvarez,
       coalesce(s.Mandeh, 0) AS Mandeh, coalesce(s.SarJam, s.Majmoo, 0) AS SarJam, coalesce(s.State, 0) AS State,
       dbo.GozareshOnvanState(s.State) AS OnvanState, dbo.GozareshOnvanNoeSanad(s.NoeSanad) AS OnvanNoeSanad, t.ID AS TarafMoghabelID,
       (s.SanadHesabSandooghdarID IS NOT NULL) AS IsClosed, s.DorehMaliID,
       (ARRAY['صادر شده','پیش دریافت شده','فاکتور شده','تسویه شده'])[s.AkharinVazeyatSefaresh]::varchar AS OnvanVazeyatSefaresh,
       s.AkharinVazeyatSefaresh, s.SandooghdarID, trim(coalesce(sd.Nam, '') || ' ' || coalesce(sd.NamKhanevadegi, '')) AS SandooghdarName,
       s.AnbarID, s.ShomarehMiz, s.TarikhFactorAsli, s.TarikhEbtal, s.PeykID, s.Biroonbar, s.TaxId, s.TaxReferenceNumber, s.TaxStatus,
       s.TaxSendStatus, s.TaxErrorMessage, s.ShobehID, s.IsEtebari
FROM dbo.Sanad s
LEFT JOIN dbo.TarafHesab t ON t.ID = coalesce(s.MoshtariID, s.TaminKonandehID, s.TarafMoghabelID)
LEFT JOIN dbo.TarafHesab sd ON sd.ID = s.SandooghdarID
LEFT JOIN dbo.NoeForoosh nf ON nf.ID = s.NoeForooshID;

DROP VIEW IF EXISTS dbo.AsnadTaxView CASCADE;
CREATE VIEW dbo.AsnadTaxView AS
SELECT * FROM dbo.AsnadView a
WHERE a.NoeSanad IN (1, 3, 4, 5);

DROP VIEW IF EXISTS dbo.KolAsnadView CASCADE;
CREATE VIEW dbo.KolAsnadView AS
SELECT s.ID, dbo.GozareshOnvanNoeSanad(s.NoeSanad) AS NoeSanad, s.ShomarehSanad, s.Tarikh
FROM dbo.Sanad s;

DROP VIEW IF EXISTS dbo.SanadHaView CASCADE;
CREATE VIEW dbo.SanadHaView AS
SELECT s.ID, s.MoshtariID, s.TaminKonandehID, s.TarafAvalID, s.TarafMoghabelID, s.ShomarehSanad,
       trim(m.Nam || ' ' || coalesce(m.NamKhanevadegi, '')) AS Moshtari, trim(tk.Nam || ' ' || coalesce(tk.NamKhanevadegi, '')) AS Taminkonandeh,
       trim(ta.Nam || ' ' || coalesce(ta.NamKhanevadegi, '')) AS TarafAval, trim(tm.Nam || ' ' || coalesce(tm.NamKhanevadegi, '')) AS TarafMoghabel,
       s.NoeSanad
FROM dbo.Sanad s
LEFT JOIN dbo.TarafHesab m ON m.ID = s.MoshtariID
LEFT JOIN dbo.TarafHesab tk ON tk.ID = s.TaminKonandehID
LEFT JOIN dbo.TarafHesab ta ON ta.ID = s.TarafAvalID
LEFT JOIN dbo.TarafHesab tm ON tm.ID = s.TarafMoghabelID;

DROP VIEW IF EXISTS dbo.AsnadAnbarView CASCADE;
CREATE VIEW dbo.AsnadAnbarView AS
SELECT s.ID, s.ID AS SanadID, s.ShomarehSanad::varchar AS ShomarehSanad,
       coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi, n.Onvan AS OnvanNoeSanad,
       dbo.GozareshOnvanState(s.State) AS OnvanState, s.Tarikh, s.NoeSanadAnbarID, coalesce(s.State, 0) AS State, s.DorehMaliID,
       s.Tozihat, s.AnbarID, s.AnbarMaghsadID, coalesce(s.SarJam, 0) AS SarJam, s.ShobehID
FROM dbo.Sanad s
LEFT JOIN dbo.NoeSanadAnbar n ON n.ID = s.NoeSanadAnbarID
WHERE s.Type = 'SanadAnbar';

-- The receipts and payments a settlement document (SanadTasvieh) names.
DROP VIEW IF EXISTS dbo.AsnadDAryaftPardakhtView CASCADE;
CREATE VIEW dbo.AsnadDAryaftPardakhtView AS
SELECT d.ID, d.ShomarehSanad, d.NoeSanad, round(coalesce(d.Majmoo, d.SarJam, 0))::int AS SarJam, t.ID AS SanadTasviehID
FROM dbo.Sanad t
JOIN dbo.Sanad d ON d.ID IN (t.SanadDaryaftID, t.SanadPardakhtID)
WHERE t.Type = 'SanadTasvieh';

-- The Kardex. Per line: stock before (AvalDoreh) and after (Mojoodi) per product and warehouse; value of a line is
-- its amount for purchases and returns of purchases, else quantity × GheymatMianginKharid.
DROP VIEW IF EXISTS dbo.GozareshKardexRadif CASCADE;
CREATE VIEW dbo.GozareshKardexRadif AS
SELECT g.*, k.Code AS KalaCode, k.Onvan AS OnvanKala, k.Barcode, k.HadeaghalMeghdarKalaDarAnbar, k.HadeaksarMeghdarKalaDarAnbar,
       trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')) AS TarafHesabName,
       greatest(g.Meghdar, 0) AS Voroodi, greatest(-g.Meghdar, 0) AS Khorooji,
       sum(g.Meghdar) OVER w AS Mojoodi, sum(g.Meghdar) OVER w - g.Meghdar AS AvalDoreh,
       g.Rial * sign(g.Meghdar) AS RialTeieDoreh, sum(g.Rial * sign(g.Meghdar)) OVER w AS RialMojoodi
FROM (SELECT g0.*, (CASE WHEN g0.Type IN ('FactorKharid', 'OdatKharid') THEN g0.BahayeKol ELSE abs(g0.Meghdar) * g0.GheymatMianginKharid END) AS Rial
      FROM dbo.GozareshGardeshKala g0) g
JOIN dbo.Kala k ON k.ID = g.KalaID
LEFT JOIN dbo.TarafHesab t ON t.ID = g.TarafHesabID
WINDOW w AS (PARTITION BY g.KalaID, g.AnbarID ORDER BY g.Tarikh, g.SanadID, g.RadifID);

DROP VIEW IF EXISTS dbo.KardexTedadiView CASCADE;
CREATE VIEW dbo.KardexTedadiView AS
SELECT RadifID AS ID, KalaID, HadeaghalMeghdarKalaDarAnbar::numeric AS HadeAghalMeghdarKalaDarAnbar,
       HadeaksarMeghdarKalaDarAnbar::numeric AS HadeAksarMeghdarKalaDarAnbar, TarikhShamsi AS Tarikh, ShomarehSanad, Type, Meghdar AS TeieDoreh,
       AvalDoreh, Voroodi, Khorooji, Mojoodi, dbo.GozareshOnvanNoeSanad(NoeSanad) AS NoeSanad, KalaCode, TarafHesabName, AnbarID
FROM dbo.GozareshKardexRadif;

DROP VIEW IF EXISTS dbo.KardexTedadiRialiView CASCADE;
CREATE VIEW dbo.KardexTedadiRialiView AS
SELECT RadifID AS ID, KalaID, TarikhShamsi AS Tarikh, ShomarehSanad, Type, round(Meghdar)::int AS TeieDoreh,
       Voroodi, (CASE WHEN Meghdar > 0 THEN Rial ELSE 0 END) AS RialVoroodi, Khorooji, (CASE WHEN Meghdar < 0 THEN Rial ELSE 0 END) AS RialKhorooji,
       AvalDoreh, RialMojoodi - RialTeieDoreh AS RialAvalDoreh, Mojoodi, RialMojoodi, Mojoodi * GheymatMianginKharid AS ArzMojoodi,
       dbo.GozareshOnvanNoeSanad(NoeSanad) AS NoeSanad, KalaCode, TarafHesabName, AnbarID, SanadID, SandooghdarID
FROM dbo.GozareshKardexRadif;

DROP VIEW IF EXISTS dbo.TafsiliKalaView CASCADE;
CREATE VIEW dbo.TafsiliKalaView AS SELECT * FROM dbo.KardexTedadiRialiView;

DROP VIEW IF EXISTS dbo.KardexRialiView CASCADE;
CREATE VIEW dbo.KardexRialiView AS
SELECT RadifID AS ID, KalaID, TarikhShamsi AS Tarikh, dbo.GozareshOnvanNoeSanad(NoeSanad) AS OnvanNoeSanad, round(abs(Meghdar))::int AS Tedad,
       round(CASE WHEN Meghdar = 0 THEN 0 ELSE Rial / abs(Meghdar) END)::int AS Fee, round(Rial)::int AS JamKol
FROM dbo.GozareshKardexRadif;

-- Per product and warehouse: opening stock (EftetahiyehAnbar slips), other receipts, issues and the stock.
DROP VIEW IF EXISTS dbo.KholasehKardexTedadiRialiView CASCADE;
CREATE VIEW dbo.KholasehKardexTedadiRialiView AS
SELECT min(RadifID) AS ID, KalaID, min(OnvanKala) AS OnvanKala, min(Barcode) AS Barcode,
       sum(CASE WHEN Eftetahieh THEN Meghdar ELSE 0 END) AS MojoodiAvalDoreh, sum(CASE WHEN Eftetahieh THEN RialTeieDoreh ELSE 0 END) AS RialAvalDoreh,
       sum(CASE WHEN Eftetahieh THEN 0 ELSE Voroodi END) AS Voroodi, sum(CASE WHEN Eftetahieh OR Meghdar <= 0 THEN 0 ELSE Rial END) AS RialVoroodi,
       sum(Khorooji) AS Khorooji, sum(CASE WHEN Meghdar < 0 THEN Rial ELSE 0 END) AS RialKhorooji,
       sum(Meghdar) AS Mojoodi, sum(RialTeieDoreh) AS RialMojoodi, sum(Meghdar) * min(GheymatMianginKharid) AS ArzMojoodi,
       min(HadeaghalMeghdarKalaDarAnbar) AS HadeAghalMeghdarKalaDarAnbar, min(HadeaksarMeghdarKalaDarAnbar) AS HadeAksarMeghdarKalaDarAnbar,
       min(KalaCode) AS KalaCode, AnbarID, min(SandooghdarID) AS SandooghdarID
FROM dbo.GozareshKardexRadif
GROUP BY KalaID, AnbarID;

DROP VIEW IF EXISTS dbo.KholasehTafsiliKalaView CASCADE;
CREATE VIEW dbo.KholasehTafsiliKalaView AS SELECT * FROM dbo.KholasehKardexTedadiRialiView;

DROP VIEW IF EXISTS dbo.KholasehKardexTedadiView CASCADE;
CREATE VIEW dbo.KholasehKardexTedadiView AS
SELECT ID, KalaID, OnvanKala, Barcode, MojoodiAvalDoreh, Voroodi, Khorooji, Mojoodi, HadeAghalMeghdarKalaDarAnbar, HadeAksarMeghdarKalaDarAnbar,
       KalaCode, AnbarID
FROM dbo.KholasehKardexTedadiRialiView;

-- Per product: purchase and sale prices, quantities and totals, profit on sales at the average purchase fee, losses
-- (issues by warehouse slip other than transfers) and the stock with its value at GheymatMianginKharid.
DROP VIEW IF EXISTS dbo.KardexView CASCADE;
CREATE VIEW dbo.KardexView AS
SELECT k.ID, k.ID AS KalaID, k.Onvan AS OnvanKala, v.Onvan AS VahedKala,
       round(coalesce(a.KamtarinGheymatKharid, 0))::int AS KamtarinGheymatKharid, round(coalesce(a.BishtarinGheymatKharid, 0))::int AS BishtarinGheymatKharid,
       round(coalesce(a.JamKharid / nullif(a.MeghdarKharid, 0), 0))::int AS MianginVazniFeeKharid,
       round(coalesce(a.JamForoosh / nullif(a.MeghdarForoosh, 0), 0))::int AS MianginVazniFeeForoosh,
       round(coalesce(a.JamForoosh / nullif(a.MeghdarForoosh, 0), 0) - coalesce(a.JamKharid / nullif(a.MeghdarKharid, 0), 0))::int AS MianginVazniSoodKala,
       round(coalesce(a.MeghdarKharid, 0))::int AS MeghdarKharid, round(coalesce(a.JamKharid, 0))::int AS JamRialiKharidariShodeh,
       round(coalesce(a.MeghdarForoosh, 0))::int AS MeghdarForoosh, round(coalesce(a.JamForoosh, 0))::int AS JamRialiForooshRafteh,
       round(coalesce(a.JamForoosh, 0) - coalesce(a.MeghdarForoosh, 0) * coalesce(a.JamKharid / nullif(a.MeghdarKharid, 0), k.GheymatMianginKharid, 0))::int AS KolSoodHaselAzForoosh,
       round(coalesce(a.Zayeat, 0))::int AS TedadKolZayeatVaMasraf, round(coalesce(m.Mojoodi, 0))::int AS TedadMojoodiDarAnbar,
       round(coalesce(m.Mojoodi, 0) * coalesce(k.GheymatMianginKharid, 0))::int AS ArzeshRialiMojoodi
FROM dbo.Kala k
LEFT JOIN dbo.VahedKala v ON v.ID = k.VahedID
LEFT JOIN (SELECT KalaID, min(CASE WHEN Type = 'FactorKharid' THEN BahayeVahed END) AS KamtarinGheymatKharid,
                  max(CASE WHEN Type = 'FactorKharid' THEN BahayeVahed END) AS BishtarinGheymatKharid,
                  sum(CASE WHEN Type = 'FactorKharid' THEN Meghdar ELSE 0 END) AS MeghdarKharid,
                  sum(CASE WHEN Type = 'FactorKharid' THEN BahayeKol ELSE 0 END) AS JamKharid,
                  sum(CASE WHEN Type = 'FactorForoosh' THEN -Meghdar ELSE 0 END) AS MeghdarForoosh,
                  sum(CASE WHEN Type = 'FactorForoosh' THEN BahayeKol ELSE 0 END) AS JamForoosh,
                  sum(CASE WHEN Type = 'SanadAnbar' AND Meghdar < 0 AND coalesce(CodeNoeSanadAnbar, '') <> 'HavalehEnteghal' THEN -Meghdar ELSE 0 END) AS Zayeat
           FROM dbo.GozareshGardeshKala GROUP BY KalaID) a ON a.KalaID = k.ID
LEFT JOIN (SELECT KalaID, sum(Mojoodi) AS Mojoodi FROM dbo.MojoodiAnbar GROUP BY KalaID) m ON m.KalaID = k.ID;

-- Stock in and out per product (with its group), per product for the goods-to-warehouse list, warehouse slip lines.
DROP VIEW IF EXISTS dbo.VoroodiKhoroojiKalaView CASCADE;
CREATE VIEW dbo.VoroodiKhoroojiKalaView AS
SELECT k.ID, k.ID AS KalaID, k.GoroohID AS GoroohKalaID, round(coalesce(sum(greatest(g.Meghdar, 0)), 0))::int AS Voroodi,
       round(coalesce(sum(greatest(-g.Meghdar, 0)), 0))::int AS Khorooji, round(coalesce(sum(g.Meghdar), 0))::int AS Mojoodi
FROM dbo.Kala k
LEFT JOIN dbo.GozareshGardeshKala g ON g.KalaID = k.ID
GROUP BY k.ID, k.GoroohID;

DROP VIEW IF EXISTS dbo.ErsalKalaBeAnbarView CASCADE;
CREATE VIEW dbo.ErsalKalaBeAnbarView AS
SELECT k.ID, k.ID AS KalaID, k.Onvan AS OnvanKala, coalesce(sum(greatest(g.Meghdar, 0)), 0) AS MeghdarVoroodi,
       coalesce(sum(greatest(-g.Meghdar, 0)), 0) AS MeghdarKhorooji, k.Code, k.ErsalBeAnbar, (coalesce(sum(g.Meghdar), 0) >= 0) AS Voroodi
FROM dbo.Kala k
LEFT JOIN dbo.GozareshGardeshKala g ON g.KalaID = k.ID
GROUP BY k.ID, k.Onvan, k.Code, k.ErsalBeAnbar;

DROP VIEW IF EXISTS dbo.AsnadAnbarReportView CASCADE;
CREATE VIEW dbo.AsnadAnbarReportView AS
SELECT r.ID, s.ShomarehSanad::varchar AS ShomarehSanad, coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi,
       k.Code AS CodeKala, k.Onvan AS OnvanKala, r.Meghdar
FROM dbo.RadifSanad r
JOIN dbo.Sanad s ON s.ID = r.SanadID
JOIN dbo.Kala k ON k.ID = r.KalaID
WHERE s.Type = 'SanadAnbar';

-- Stock-take rounds per warehouse, count period (Seri / 10) and fiscal period.
DROP VIEW IF EXISTS dbo.KholasehAsnadAnbarGardaniView CASCADE;
CREATE VIEW dbo.KholasehAsnadAnbarGardaniView AS
SELECT min(s.ID) AS ID, s.AnbarID,
       (CASE WHEN a.DarhaleAnbarGardani IS TRUE AND s.Seri / 10 = a.SeriAnbarGardani / 10 THEN 'در حال انبارگردانی' ELSE 'پایان یافته' END)::varchar AS VazeyatAnbarGardani,
       s.Seri / 10 AS Doreh, min(coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh))) AS TarikhShoroo,
       max(coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh))) AS TarikhPayan, count(DISTINCT s.Seri)::int AS TedadDafeShomaresh,
       s.DorehMaliID
FROM dbo.Sanad s
JOIN dbo.Anbar a ON a.ID = s.AnbarID
WHERE s.Type = 'SanadAnbarGardani'
GROUP BY s.AnbarID, s.Seri / 10, s.DorehMaliID, a.DarhaleAnbarGardani, a.SeriAnbarGardani;

-- Profit. Cost of a sold line is its quantity × the product's GheymatMianginKharid (RadifSanadForoosh.MianginGheymatKharid
-- when set); profit = line amount (BahayeKol, already less the line discount) − cost. Per party: its invoices' profits less the
-- profit given back by its sales returns (as dbo.SoodBeTafkikKalaView counts them).
DROP VIEW IF EXISTS dbo.SoodBeTafkikFactorView CASCADE;
CREATE VIEW dbo.SoodBeTafkikFactorView AS
SELECT s.ID, s.ID AS SanadID, s.ShomarehSanad, coalesce(nullif(s.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(s.Tarikh)) AS TarikhShamsi,
       round(coalesce(s.SarJam, 0))::int AS SarJam, round(coalesce(s.Mandeh, 0))::int AS Mandeh,
       round(coalesce((SELECT sum(coalesce(r.BahayeKol, 0)
                                  - coalesce(r.Meghdar, 0) * coalesce(nullif(r.MianginGheymatKharid, 0), k.GheymatMianginKharid, 0))
                       FROM dbo.RadifSanad r JOIN dbo.Kala k ON k.ID = r.KalaID WHERE r.SanadID = s.ID), 0))::int AS Sood,
       s.MoshtariID
FROM dbo.Sanad s
WHERE s.Type = 'FactorForoosh' AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13;

DROP VIEW IF EXISTS dbo.SoodBeTafkikTarafHesabView CASCADE;
CREATE VIEW dbo.SoodBeTafkikTarafHesabView AS
SELECT t.ID, t.ID AS TarafHesabID, t.Nam, t.NamKhanevadegi, t.Telephone, t.TelephoneHamrah, sum(f.Sood)::int AS Sood
FROM (SELECT MoshtariID, Sood FROM dbo.SoodBeTafkikFactorView
      UNION ALL
      SELECT TarafHesabID, Rial - BahayeKol FROM dbo.GozareshKardexRadif WHERE Type = 'BargashtAzForoosh') f
JOIN dbo.TarafHesab t ON t.ID = f.MoshtariID
GROUP BY t.ID, t.Nam, t.NamKhanevadegi, t.Telephone, t.TelephoneHamrah;

DROP VIEW IF EXISTS dbo.SoodBeTafkikKalaView CASCADE;
CREATE VIEW dbo.SoodBeTafkikKalaView AS
SELECT RadifID AS ID, KalaID, OnvanKala, ShomarehSanad, Tarikh, Type AS NoeSanad, dbo.GozareshOnvanNoeSanad(NoeSanad) AS OnvanNoeSanad,
       abs(Meghdar) AS Meghdar, Rial AS ArzeshRiali, Mojoodi, RialMojoodi, round(coalesce(RialMojoodi / nullif(Mojoodi, 0), 0), 5) AS FeeMojoodi,
       BahayeKol AS MablaghInFactor, (CASE WHEN Type = 'FactorForoosh' THEN BahayeKol - Rial WHEN Type = 'BargashtAzForoosh' THEN Rial - BahayeKol ELSE 0 END) AS SoodNakhales,
       (CASE WHEN Meghdar > 0 THEN 1 ELSE 0 END) AS IsVoroodi, TarafHesabID AS TarafHesabId, TarafHesabName, AnbarID, SanadID
FROM dbo.GozareshKardexRadif;

DROP VIEW IF EXISTS dbo.KholasehSoodBeTafkikKala CASCADE;
CREATE VIEW dbo.KholasehSoodBeTafkikKala AS
SELECT min(v.ID) AS ID, v.KalaID, min(k.Code)::varchar AS CodeKala, min(v.OnvanKala) AS OnvanKala, min(k.Barcode) AS BarcodeKala,
       sum(CASE WHEN v.IsVoroodi = 1 THEN v.Meghdar ELSE -v.Meghdar END) AS Mojoodi,
       sum(CASE WHEN v.IsVoroodi = 1 THEN v.ArzeshRiali ELSE -v.ArzeshRiali END) AS RialMojoodi, sum(v.SoodNakhales) AS SoodNakhales, v.AnbarID
FROM dbo.SoodBeTafkikKalaView v
JOIN dbo.Kala k ON k.ID = v.KalaID
GROUP BY v.KalaID, v.AnbarID;

-- One row: net sales (less returns, VAT and duties), expenses (SanadHazineh), net purchases, the stock at the start (opening slips)
-- and now (MojoodiAnbar × GheymatMianginKharid), the cost of goods sold and the profits.
DROP VIEW IF EXISTS dbo.SoodZyanView CASCADE;
CREATE VIEW dbo.SoodZyanView AS
SELECT 1 AS ID, x.NakhalesForoosh, x.NakhalesForoosh - x.MaliatForoosh - x.AvarezForoosh AS KhalesForoosh, x.MaliatForoosh, x.AvarezForoosh,
       x.HazinehAmiliati, x.KharidKhales, x.RialAvalDoreh, x.MojoodiKalayePayanDoreh, x.RialAvalDoreh + x.KharidKhales AS MojoodiKalayeAmadehBarayForoosh,
       x.RialAvalDoreh + x.KharidKhales - x.MojoodiKalayePayanDoreh AS BahayeTamamShodehKalayeForooshRafte,
       x.NakhalesForoosh - x.MaliatForoosh - x.AvarezForoosh - (x.RialAvalDoreh + x.KharidKhales - x.MojoodiKalayePayanDoreh) AS SoodNakhales,
       x.NakhalesForoosh - x.MaliatForoosh - x.AvarezForoosh - (x.RialAvalDoreh + x.KharidKhales - x.MojoodiKalayePayanDoreh) - x.HazinehAmiliati AS SoodAmaliate,
       x.NakhalesForoosh - x.MaliatForoosh - x.AvarezForoosh - (x.RialAvalDoreh + x.KharidKhales - x.MojoodiKalayePayanDoreh) - x.HazinehAmiliati + x.Daramad AS SoodKhales
FROM (SELECT
  coalesce((SELECT sum(CASE s.Type WHEN 'FactorForoosh' THEN s.SarJam ELSE -s.SarJam END) FROM dbo.Sanad s
            WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13), 0) AS NakhalesForoosh,
  coalesce((SELECT sum(CASE s.Type WHEN 'FactorForoosh' THEN s.JamMaliat ELSE -s.JamMaliat END) FROM dbo.Sanad s
            WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13), 0) AS MaliatForoosh,
  coalesce((SELECT sum(CASE s.Type WHEN 'FactorForoosh' THEN s.JamAvarez ELSE -s.JamAvarez END) FROM dbo.Sanad s
            WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13), 0) AS AvarezForoosh,
  coalesce((SELECT sum(coalesce(s.Majmoo, s.SarJam)) FROM dbo.Sanad s WHERE s.NoeSanad = 23 AND coalesce(s.State, 0) <> 13), 0) AS HazinehAmiliati,
  coalesce((SELECT sum(coalesce(s.Majmoo, s.SarJam)) FROM dbo.Sanad s WHERE s.NoeSanad = 28 AND coalesce(s.State, 0) <> 13), 0) AS Daramad,
  coalesce((SELECT sum(CASE s.Type WHEN 'FactorKharid' THEN 1 ELSE -1 END * (s.SarJam - coalesce(s.JamMaliat, 0) - coalesce(s.JamAvarez, 0))) FROM dbo.Sanad s
            WHERE s.Type IN ('FactorKharid', 'OdatKharid') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13), 0) AS KharidKhales,
  coalesce((SELECT sum(RialTeieDoreh) FROM dbo.GozareshKardexRadif WHERE Eftetahieh), 0) AS RialAvalDoreh,
  coalesce((SELECT sum(m.Mojoodi * coalesce(k.GheymatMianginKharid, 0)) FROM dbo.MojoodiAnbar m JOIN dbo.Kala k ON k.ID = m.KalaID), 0) AS MojoodiKalayePayanDoreh
) x;

-- Sales and purchases per party and product.
DROP VIEW IF EXISTS dbo.TarafHesabKalaView CASCADE;
CREATE VIEW dbo.TarafHesabKalaView AS
SELECT min(RadifID) AS ID, TarafHesabID, KalaID,
       round(sum(CASE WHEN Type = 'FactorForoosh' THEN -Meghdar ELSE 0 END))::int AS JamMeghdarForoosh,
       round(sum(CASE WHEN Type = 'FactorKharid' THEN Meghdar ELSE 0 END))::int AS JamMeghdarKharid,
       round(sum(CASE WHEN Type = 'FactorForoosh' THEN BahayeKol ELSE 0 END))::int AS JamForoosh,
       round(sum(CASE WHEN Type = 'FactorKharid' THEN BahayeKol ELSE 0 END))::int AS JamKharid
FROM dbo.GozareshGardeshKala
WHERE Type IN ('FactorForoosh', 'FactorKharid') AND TarafHesabID IS NOT NULL
GROUP BY TarafHesabID, KalaID;

-- Each cheque with its amount, due date and the days left to it.
DROP VIEW IF EXISTS dbo.RaasChekView CASCADE;
CREATE VIEW dbo.RaasChekView AS
SELECT c.ID, coalesce(c.Mablagh, 0) AS Mablagh, c.Tarikh, (c.Tarikh::date - current_date)::bigint AS ModateChek
FROM dbo.Chek c;

-- Products with their units, group and total stock; goods, services and parties in one search list.
DROP VIEW IF EXISTS dbo.KalaView CASCADE;
CREATE VIEW dbo.KalaView AS
SELECT k.*, v.Onvan AS OnvanVahed, va.Onvan AS OnvanVahedAnbar, g.Onvan AS OnvanGoroohKala,
       coalesce(k.AkharinGheymatKharidArzi, 0) * coalesce(a.Nerkh, 1) AS GheymatKharidArzBeRialLahzeei,
       round(coalesce((SELECT sum(m.Mojoodi) FROM dbo.MojoodiAnbar m WHERE m.KalaID = k.ID), 0))::int AS MojoodiKol
FROM dbo.Kala k
LEFT JOIN dbo.VahedKala v ON v.ID = k.VahedID
LEFT JOIN dbo.VahedKala va ON va.ID = k.VahedAnbarID
LEFT JOIN dbo.GoroohKala g ON g.ID = k.GoroohID
LEFT JOIN dbo.Arz a ON a.ID = k.AkharinArzID;

DROP VIEW IF EXISTS dbo.KalaKhadamatTarafHesabSearchView CASCADE;
CREATE VIEW dbo.KalaKhadamatTarafHesabSearchView AS
SELECT (row_number() OVER (ORDER BY x.Type, x.ResultId))::int AS ID, x.*
FROM (SELECT k.ID AS ResultId, k.Onvan, k.Code, v.Onvan AS VahedForoosh, va.Onvan AS VahedKharid, k.ZaribTabdilVahed, k.Barcode,
             coalesce((SELECT sum(m.Mojoodi) FROM dbo.MojoodiAnbar m WHERE m.KalaID = k.ID), 0) AS Mojoodi, NULL::varchar AS Telephone,
             NULL::int AS NoeFaaliyat, (CASE WHEN k.Khedmat IS TRUE THEN 2 ELSE 1 END) AS Type, k.IranCode, k.GhabelSefaresh, k.GhabelForoosh,
             k.GheymatForoosh, k.Gheymat AS GheymatKharid, k.ShomarehFani, NULL::varchar AS CodeEshterak, g.Code::varchar AS GoroohKalaCode,
             g.Onvan AS GoroohKalaOnvan, k.Faal, k.Tozihat, k.KalayePedarID AS KalayePedar, k.Tasvir
      FROM dbo.Kala k
      LEFT JOIN dbo.VahedKala v ON v.ID = k.VahedID
      LEFT JOIN dbo.VahedKala va ON va.ID = k.VahedAnbarID
      LEFT JOIN dbo.GoroohKala g ON g.ID = k.GoroohID
      UNION ALL
      SELECT t.ID, trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')), t.Code, NULL, NULL, NULL, NULL, NULL, t.Telephone,
             t.NoeFaaliyat, 3, NULL, NULL, NULL, NULL, NULL, NULL, t.CodeEshterak, NULL, NULL, (t.Vazeyat = 1), NULL, NULL, NULL
      FROM dbo.TarafHesab t
      WHERE t.Type IN ('TarafHesabBirooni', 'ShakhsHaghighi', 'ShakhsHoghooghi')) x;

-- Salespeople (Karmand.Forooshandeh) with their confirmed sales and returns (SanadForoosh.Forooshandeh) and the
-- commission DarsadPoorsant percent of sales less returns.
DROP VIEW IF EXISTS dbo.PoorsantView CASCADE;
CREATE VIEW dbo.PoorsantView AS
SELECT x.ID, x.ID AS ForooshandehID, x.Nam, x.NamKhanevadegi, round(x.JamForoosh)::int AS JamForoosh, round(x.JamKharid)::int AS JamKharid,
       round(x.DarsadPoorsant)::int AS DarsadPoorsant, round((x.JamForoosh - x.JamKharid) * x.DarsadPoorsant / 100)::int AS Meghdar
FROM (SELECT t.ID, t.Nam, t.NamKhanevadegi, coalesce(t.DarsadPoorsant, 0)::numeric AS DarsadPoorsant,
             coalesce(sum(CASE WHEN s.Type = 'FactorForoosh' THEN s.SarJam END), 0) AS JamForoosh,
             coalesce(sum(CASE WHEN s.Type = 'BargashtAzForoosh' THEN s.SarJam END), 0) AS JamKharid
      FROM dbo.TarafHesab t
      LEFT JOIN dbo.Sanad s ON s.ForooshandehID = t.ID AND s.Type IN ('FactorForoosh', 'BargashtAzForoosh')
                           AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13
      WHERE t.Type = 'Karmand' AND t.Forooshandeh IS TRUE
      GROUP BY t.ID, t.Nam, t.NamKhanevadegi, t.DarsadPoorsant) x;

-- The start of the fiscal period that holds az (or -infinity): movements count from there, and the opening
-- balances of that period only, so that earlier periods are not counted twice.
CREATE OR REPLACE FUNCTION dbo.MovementStart(az timestamp) RETURNS timestamp LANGUAGE sql STABLE AS $$
  SELECT coalesce(max(d.TarikhShoro), '-infinity'::timestamp) FROM dbo.DorehMali d WHERE d.TarikhShoro <= az
$$;

-- The party ledger. Debit (Bedehkar): sales invoices (Moshtari), purchase returns (TaminKonandeh), payments (TarafMoghabel),
-- debit voucher lines; credit (Bestankar): sales returns, purchase invoices, receipts, credit voucher lines; opening balances
-- (AvvalDorehTarafHesab, positive = debit) without a document. ID: 2 × document ID, 2 × line ID + 1, − opening ID.
DROP VIEW IF EXISTS dbo.GozareshGardeshTarafHesab CASCADE;
CREATE VIEW dbo.GozareshGardeshTarafHesab AS
SELECT 2 * s.ID AS ID, s.ID AS SanadID, (CASE WHEN s.Type IN ('FactorForoosh', 'BargashtAzForoosh') THEN s.MoshtariID
                                    WHEN s.Type IN ('FactorKharid', 'OdatKharid') THEN s.TaminKonandehID ELSE s.TarafMoghabelID END) AS TarafHesabID,
       s.Type, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.DorehMaliID, s.ShobehID, s.Tozihat, coalesce(s.Mandeh, 0) AS Mandeh,
       (CASE WHEN s.Type IN ('FactorForoosh', 'OdatKharid') THEN coalesce(s.SarJam, 0) WHEN s.Type = 'Pardakht' THEN coalesce(s.Majmoo, 0) ELSE 0 END) AS Bedehkar,
       (CASE WHEN s.Type IN ('BargashtAzForoosh', 'FactorKharid') THEN coalesce(s.SarJam, 0) WHEN s.Type = 'Daryaft' THEN coalesce(s.Majmoo, 0) ELSE 0 END) AS Bestankar,
       s.Type IN ('Daryaft', 'Pardakht') AS IsDaryaftPardakht, FALSE AS AvvalDoreh
FROM dbo.Sanad s
WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh', 'FactorKharid', 'OdatKharid', 'Daryaft', 'Pardakht')
  AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT 2 * r.ID + 1, s.ID, r.TarafHesabID, s.Type, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.DorehMaliID, s.ShobehID, s.Tozihat, 0,
       (CASE WHEN r.IsBedehkar THEN coalesce(r.Mablagh, 0) ELSE 0 END), (CASE WHEN r.IsBedehkar THEN 0 ELSE coalesce(r.Mablagh, 0) END), FALSE, FALSE
FROM dbo.RadifSanad r
JOIN dbo.Sanad s ON s.ID = r.SanadID
WHERE r.Type = 'RadifSanadMali' AND r.TarafHesabID IS NOT NULL AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT -a.ID, NULL, a.TarafHesabID, NULL, NULL, NULL, d.TarikhShoro, a.DorehMaliID, a.ShobehID, NULL, 0,
       greatest(coalesce(a.Mablagh, 0), 0), greatest(-coalesce(a.Mablagh, 0), 0), FALSE, TRUE
FROM dbo.AvvalDorehTarafHesab a
LEFT JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

DROP VIEW IF EXISTS dbo.TarafHesabBedehkarBestankarSanadView CASCADE;
CREATE VIEW dbo.TarafHesabBedehkarBestankarSanadView AS
SELECT g.ID, g.TarafHesabID, g.NoeSanad, dbo.GozareshOnvanNoeSanad(g.NoeSanad) AS OnvanNoeSanad, g.ShomarehSanad, g.Tarikh,
       dbo.GozareshTarikhShamsi(g.Tarikh) AS TarikhShamsi, round(g.Bedehkar)::int AS Bedehkar, round(g.Bestankar)::int AS Bestankar,
       round(g.Mandeh)::int AS Mandeh, g.DorehMaliID, g.ShobehID
FROM dbo.GozareshGardeshTarafHesab g
WHERE g.TarafHesabID IS NOT NULL;

DROP VIEW IF EXISTS dbo.KholasehTarafHesabSanadView CASCADE;
CREATE VIEW dbo.KholasehTarafHesabSanadView AS
SELECT min(g.ID) AS ID, g.TarafHesabID, g.NoeSanad, round(sum(g.Bedehkar))::int AS Bedehkar, round(sum(g.Bestankar))::int AS Bestankar,
       round(sum(g.Mandeh))::int AS Mandeh
FROM dbo.GozareshGardeshTarafHesab g
WHERE g.TarafHesabID IS NOT NULL
GROUP BY g.TarafHesabID, g.NoeSanad;

-- A party's document totals; Mandeh is the balance of the party's last fiscal period (dbo.MovementStart of a row's date),
-- that period's opening and movements, as the closing carried the earlier ones into it.
DROP VIEW IF EXISTS dbo.AsnadTarafHesabView CASCADE;
CREATE VIEW dbo.AsnadTarafHesabView AS
SELECT t.ID, t.ID AS TarafHesabID, t.Nam, t.NamKhanevadegi, t.Telephone, t.TelephoneHamrah,
       round(sum(CASE WHEN g.Type = 'FactorForoosh' THEN g.Bedehkar ELSE 0 END))::int AS JamForoosh,
       round(sum(CASE WHEN g.Type = 'FactorKharid' THEN g.Bestankar ELSE 0 END))::int AS JamKharid,
       round(sum(CASE WHEN g.Type = 'Daryaft' THEN g.Bestankar ELSE 0 END))::int AS JamDaryaft,
       round(sum(CASE WHEN g.Type = 'Pardakht' THEN g.Bedehkar ELSE 0 END))::int AS JamPardakht,
       round(sum(CASE WHEN g.Doreh = g.AkharinDoreh THEN g.Bedehkar - g.Bestankar ELSE 0 END))::int AS Mandeh
FROM (SELECT g.*, dbo.MovementStart(g.Tarikh) AS Doreh, max(dbo.MovementStart(g.Tarikh)) OVER (PARTITION BY g.TarafHesabID) AS AkharinDoreh
      FROM dbo.GozareshGardeshTarafHesab g) g
JOIN dbo.TarafHesab t ON t.ID = g.TarafHesabID
GROUP BY t.ID, t.Nam, t.NamKhanevadegi, t.Telephone, t.TelephoneHamrah;

-- The balance runs per fiscal period (dbo.MovementStart of the row's date) from that period's opening.
DROP VIEW IF EXISTS dbo.MoroorGardeshMaliTarafHesabView CASCADE;
CREATE VIEW dbo.MoroorGardeshMaliTarafHesabView AS
SELECT g.ID, g.TarafHesabID, trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')) AS OnvanTarafHesab, g.ShomarehSanad, g.NoeSanad,
       dbo.GozareshOnvanNoeSanad(g.NoeSanad) AS OnvanNoeSanad,
       (CASE WHEN g.AvvalDoreh THEN g.Bedehkar ELSE 0 END)::float8 AS BedehkariAvalDoreh, (CASE WHEN g.AvvalDoreh THEN g.Bestankar ELSE 0 END)::float8 AS BestankariAvalDoreh,
       (CASE WHEN g.AvvalDoreh THEN 0 ELSE g.Bestankar END)::float8 AS BestankariTeyDoreh, (CASE WHEN g.AvvalDoreh THEN 0 ELSE g.Bedehkar END)::float8 AS BedehkariTeyDoreh,
       to_char(g.Tarikh, 'YYYY/MM/DD') AS Tarikh, dbo.GozareshTarikhShamsi(g.Tarikh) AS TarikhShamsi,
       sum(g.Bedehkar - g.Bestankar) OVER (PARTITION BY g.TarafHesabID, dbo.MovementStart(g.Tarikh) ORDER BY g.AvvalDoreh DESC, g.Tarikh, g.SanadID, g.ID) AS MandehTajamoeiPayanDoreh,
       g.SanadID, g.IsDaryaftPardakht
FROM dbo.GozareshGardeshTarafHesab g
JOIN dbo.TarafHesab t ON t.ID = g.TarafHesabID;

-- Line level: goods lines of invoices and the lines of receipts and payments (cheque details), a row (ID: − document ID) for what
-- a document's ledger amount adds beyond its lines (the rounding KhordehPool, header freight), and the running balance per party.
DROP VIEW IF EXISTS dbo.TarazMaliTarafHesabView CASCADE;
CREATE VIEW dbo.TarazMaliTarafHesabView AS
SELECT x.*, sum(x.Bedehkar - x.Bestankar) OVER (PARTITION BY x.TarafHesabID ORDER BY x.Tarikh, x.sanadID, x.ID) AS MandehTajamoei
FROM (SELECT r.ID, g.TarafHesabID, g.SanadID AS sanadID, g.ShomarehSanad, dbo.GozareshTarikhShamsi(g.Tarikh) AS TarikhShamsi, g.Tarikh,
             coalesce(k.Onvan, dbo.GozareshOnvanNoeSanad(g.NoeSanad)) AS SharhSanad, r.Meghdar, r.BahayeVahed,
             (CASE WHEN g.Bedehkar > 0 THEN coalesce(r.BahayeKolBaEzafatVaKosoor, r.BahayeKol, r.Mablagh, 0) ELSE 0 END) AS Bedehkar,
             (CASE WHEN g.Bestankar > 0 THEN coalesce(r.BahayeKolBaEzafatVaKosoor, r.BahayeKol, r.Mablagh, 0) ELSE 0 END) AS Bestankar,
             g.Type AS SanadType, r.Type AS RadifType, r.Tozihat, coalesce(r.ShomarehMadrak, c.ShomarehMadrak) AS ShomarehMadrak,
             c.AkharinVazeyatChek, c.Tarikh AS TarikhChek, g.Tozihat AS TozihatSanad
      FROM dbo.GozareshGardeshTarafHesab g
      JOIN dbo.RadifSanad r ON r.SanadID = g.SanadID
      LEFT JOIN dbo.Kala k ON k.ID = r.KalaID
      LEFT JOIN dbo.Chek c ON c.ID = r.ChekID
      WHERE g.Type <> 'SanadMali' AND g.TarafHesabID IS NOT NULL
      UNION ALL
      SELECT -g.SanadID, g.TarafHesabID, g.SanadID, g.ShomarehSanad, dbo.GozareshTarikhShamsi(g.Tarikh), g.Tarikh, dbo.GozareshOnvanNoeSanad(g.NoeSanad),
             NULL, NULL, (CASE WHEN g.Bedehkar > 0 THEN g.Bedehkar - j.Jam ELSE 0 END), (CASE WHEN g.Bestankar > 0 THEN g.Bestankar - j.Jam ELSE 0 END),
             g.Type, NULL, NULL, NULL, NULL, NULL, g.Tozihat
      FROM dbo.GozareshGardeshTarafHesab g
      CROSS JOIN LATERAL (SELECT coalesce(sum(coalesce(r.BahayeKolBaEzafatVaKosoor, r.BahayeKol, r.Mablagh, 0)), 0) AS Jam
                          FROM dbo.RadifSanad r WHERE r.SanadID = g.SanadID) j
      WHERE g.Type <> 'SanadMali' AND g.TarafHesabID IS NOT NULL AND g.Bedehkar + g.Bestankar > 0 AND g.Bedehkar + g.Bestankar <> j.Jam) x;

DROP VIEW IF EXISTS dbo.RadifSanadKalaDarMoroorGardeshMaliTarafHesabFunction CASCADE;
CREATE VIEW dbo.RadifSanadKalaDarMoroorGardeshMaliTarafHesabFunction AS
SELECT r.ID, r.ID AS RadifSanadID, r.SanadID, k.Onvan AS Kala, r.Meghdar::float8 AS Meghdar, v.Onvan AS Vahed, r.BahayeVahed::float8 AS BahayeVahed,
       r.Maliat::float8 AS Maliat, r.Avarez::float8 AS Avarez, r.Takhfif::float8 AS Takhfif, r.BahayeKol::float8 AS BahayeKol
FROM dbo.RadifSanad r
JOIN dbo.Kala k ON k.ID = r.KalaID
LEFT JOIN dbo.VahedKala v ON v.ID = r.VahedID;

-- A cashier's cash (the cash and cash-discount lines of the receipts and payments the cashier is TarafAval of), and the
-- received cheques still at the till (VazeyatChek.NazdSandoogh) with the cashier of the receipt that brought them in.
DROP VIEW IF EXISTS dbo.MoroorGardeshMaliSandooghdarView CASCADE;
CREATE VIEW dbo.MoroorGardeshMaliSandooghdarView AS
SELECT x.ID, x.SandooghdarID, x.NoeSanad, x.ShomarehSanad, to_char(x.Tarikh, 'YYYY/MM/DD') AS Tarikh, dbo.GozareshTarikhShamsi(x.Tarikh) AS TarikhShamsi,
       x.Bestankar::float8 AS BestankariTeyDoreh, x.Bedehkar::float8 AS BedehkariTeyDoreh, 0::float8 AS BedehkariAvalDoreh, 0::float8 AS BestankariAvalDoreh,
       (sum(x.Bedehkar - x.Bestankar) OVER (PARTITION BY x.SandooghdarID ORDER BY x.Tarikh, x.ID))::float8 AS MandehTajamoeiPayanDoreh,
       dbo.GozareshOnvanNoeSanad(x.NoeSanad) AS OnvanNoeSanad
FROM (SELECT s.ID, s.TarafAvalID AS SandooghdarID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
             (CASE WHEN s.Type = 'Daryaft' THEN sum(coalesce(r.Mablagh, 0)) ELSE 0 END) AS Bedehkar,
             (CASE WHEN s.Type = 'Pardakht' THEN sum(coalesce(r.Mablagh, 0)) ELSE 0 END) AS Bestankar
      FROM dbo.Sanad s
      JOIN dbo.TarafHesab k ON k.ID = s.TarafAvalID AND k.Type = 'Karmand'
      JOIN dbo.RadifSanad r ON r.SanadID = s.ID AND r.Type IN ('Naghdi', 'TakhfifNaghdi')
      WHERE s.Type IN ('Daryaft', 'Pardakht') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13
      GROUP BY s.ID, s.TarafAvalID, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.Type) x;

DROP VIEW IF EXISTS dbo.ChekHayeNazdSandooghView CASCADE;
CREATE VIEW dbo.ChekHayeNazdSandooghView AS
SELECT c.ID, c.ID AS ChekID,
       (SELECT s.TarafAvalID FROM dbo.RadifSanad r JOIN dbo.Sanad s ON s.ID = r.SanadID
        WHERE r.ChekID = c.ID AND s.Type = 'Daryaft' ORDER BY s.ID DESC LIMIT 1) AS SandooghdarID
FROM dbo.Chek c
WHERE c.AkharinVazeyatChek = 1;

-- Settlement of sales invoices. Cash and card shares of an invoice: the cash (Naghdi) and card (DaryaftiKartKhan) lines of
-- the receipts of the settlements naming it, prorated by the amount each settlement settles of it; the rest (Mandeh) is credit
-- debt (IsEtebari) or ordinary on-account debt. Per product, the invoice's shares are spread by the line's part of SarJam.
DROP VIEW IF EXISTS dbo.TasviehFactorTarafHesabDetailView CASCADE;
CREATE VIEW dbo.TasviehFactorTarafHesabDetailView AS
SELECT f.ID, f.MoshtariID AS TarafHesabID, f.ID AS SanadID, f.ShomarehSanad, to_char(f.Tarikh, 'YYYY/MM/DD') AS Tarikh,
       coalesce(nullif(f.TarikhShamsi, ''), dbo.GozareshTarikhShamsi(f.Tarikh)) AS TarikhShamsi, f.IsEtebari, coalesce(f.SarJam, 0) AS Sarjam,
       coalesce(p.Kart, 0) AS MablaghKartkhan, coalesce(p.Naghd, 0) AS MablaghNaghdi,
       (CASE WHEN f.IsEtebari IS TRUE THEN 0 ELSE coalesce(f.Mandeh, 0) END) AS BedehiNesiyeh,
       (CASE WHEN f.IsEtebari IS TRUE THEN coalesce(f.Mandeh, 0) ELSE 0 END) AS BedehiEtebari, coalesce(f.State, 0) AS State
FROM dbo.Sanad f
LEFT JOIN (SELECT rt.FactorID,
                  round(sum(coalesce(rt.MablaghTasviehAinFactor, rt.Mablagh, 0) * vr.Naghd / nullif(d.Majmoo, 0)), 5) AS Naghd,
                  round(sum(coalesce(rt.MablaghTasviehAinFactor, rt.Mablagh, 0) * vr.Kart / nullif(d.Majmoo, 0)), 5) AS Kart
           FROM dbo.RadifSanad rt
           JOIN dbo.Sanad t ON t.ID = rt.SanadID AND t.Type = 'SanadTasvieh' AND t.ConfirmDate IS NOT NULL AND coalesce(t.State, 0) <> 13
           JOIN dbo.Sanad d ON d.ID = t.SanadDaryaftID
           JOIN (SELECT SanadID, sum(CASE WHEN Type = 'Naghdi' THEN coalesce(Mablagh, 0) ELSE 0 END) AS Naghd,
                        sum(CASE WHEN Type = 'DaryaftiKartKhan' THEN coalesce(Mablagh, 0) ELSE 0 END) AS Kart
                 FROM dbo.RadifSanad GROUP BY SanadID) vr ON vr.SanadID = d.ID
           WHERE rt.Type = 'RadifSanadTasvieh'
           GROUP BY rt.FactorID) p ON p.FactorID = f.ID
WHERE f.Type = 'FactorForoosh' AND f.ConfirmDate IS NOT NULL AND coalesce(f.State, 0) <> 13;

DROP VIEW IF EXISTS dbo.ListTasviehFactorTarafHesabView CASCADE;
CREATE VIEW dbo.ListTasviehFactorTarafHesabView AS
SELECT t.ID, t.ID AS TarafHesabID, t.Code, t.Nam, t.NamKhanevadegi, sum(d.Sarjam) AS Sarjam, sum(d.MablaghNaghdi) AS JamNaghdi,
       sum(d.MablaghKartkhan) AS JamKartkhan, sum(d.BedehiNesiyeh) AS JamBedehiNesiyeh, sum(d.BedehiEtebari) AS JamBedehiEtebari
FROM dbo.TasviehFactorTarafHesabDetailView d
JOIN dbo.TarafHesab t ON t.ID = d.TarafHesabID
GROUP BY t.ID, t.Code, t.Nam, t.NamKhanevadegi;

DROP VIEW IF EXISTS dbo.GozareshTasviehRadif CASCADE;
CREATE VIEW dbo.GozareshTasviehRadif AS
SELECT r.ID, r.KalaID, coalesce(r.Meghdar, 0) AS Meghdar, coalesce(r.BahayeKol, 0) AS BahayeKol,
       round(coalesce(r.BahayeKol, 0) / nullif(coalesce(f.Sarjam, 0), 0), 12) AS Sahm, f.IsEtebari IS TRUE AS IsEtebari,
       f.Sarjam, f.MablaghNaghdi, f.MablaghKartkhan, f.BedehiEtebari, f.Sarjam - f.BedehiEtebari - f.BedehiNesiyeh AS Tasvieh
FROM dbo.TasviehFactorTarafHesabDetailView f
JOIN dbo.RadifSanad r ON r.SanadID = f.SanadID AND r.KalaID IS NOT NULL;

DROP VIEW IF EXISTS dbo.TasviehBeTafkikKalaView CASCADE;
CREATE VIEW dbo.TasviehBeTafkikKalaView AS
SELECT k.ID, k.ID AS KalaID, k.Code, k.Onvan, sum(x.Meghdar) AS JamMeghdar, sum(x.BahayeKol) AS JamKol,
       round(coalesce(sum(CASE WHEN x.IsEtebari THEN x.Sahm * x.Tasvieh END), 0), 5) AS MablaghTasviehEtebari,
       round(coalesce(sum(CASE WHEN NOT x.IsEtebari THEN x.Sahm * x.MablaghNaghdi END), 0), 5) AS MablaghTasviehNaghdi,
       round(coalesce(sum(x.Sahm * x.BedehiEtebari), 0), 5) AS MablaghBedehiEtebari,
       round(coalesce(sum(CASE WHEN NOT x.IsEtebari THEN x.Sahm * x.MablaghKartkhan END), 0), 5) AS MablaghTasviehKartkhan,
       round(coalesce(sum(CASE WHEN x.IsEtebari THEN x.Meghdar * x.Tasvieh / nullif(x.Sarjam, 0) END), 0), 5) AS MeghdarTasviehEtebari,
       round(coalesce(sum(CASE WHEN NOT x.IsEtebari THEN x.Meghdar * x.MablaghNaghdi / nullif(x.Sarjam, 0) END), 0), 5) AS MeghdarTasviehNaghdi,
       round(coalesce(sum(x.Meghdar * x.BedehiEtebari / nullif(x.Sarjam, 0)), 0), 5) AS MeghdarBedehiEtebari,
       round(coalesce(sum(CASE WHEN NOT x.IsEtebari THEN x.Meghdar * x.MablaghKartkhan / nullif(x.Sarjam, 0) END), 0), 5) AS MeghdarTasviehKartKhan
FROM dbo.GozareshTasviehRadif x
JOIN dbo.Kala k ON k.ID = x.KalaID
GROUP BY k.ID, k.Code, k.Onvan;

DROP VIEW IF EXISTS dbo.TasviehBetafkikKalaDetailView CASCADE;
CREATE VIEW dbo.TasviehBetafkikKalaDetailView AS
SELECT x.ID, x.KalaID, k.Onvan, round(CASE WHEN x.IsEtebari THEN coalesce(x.Sahm * x.Tasvieh, 0) ELSE 0 END, 5) AS MablaghTasviehEtebari,
       round(CASE WHEN x.IsEtebari THEN 0 ELSE coalesce(x.Sahm * x.MablaghNaghdi, 0) END, 5) AS MablaghTasviehNaghdi,
       round(coalesce(x.Sahm * x.BedehiEtebari, 0), 5) AS MablaghBedehiEtebari, round(CASE WHEN x.IsEtebari THEN 0 ELSE coalesce(x.Sahm * x.MablaghKartkhan, 0) END, 5) AS JamKartkhan
FROM dbo.GozareshTasviehRadif x
JOIN dbo.Kala k ON k.ID = x.KalaID;
-- ==== Warehouse and stock ====

-- Book stock against the count of the last confirmed round (Seri = Anbar.SeriAnbarGardani) of each warehouse that is
-- in a stock-take, one row per row of that count sheet; read by SanadAnbarGardani.PayanAnbarGardani.
DROP VIEW IF EXISTS dbo.ControlMojoodiBadAzAnbarGardaniView CASCADE;
CREATE VIEW dbo.ControlMojoodiBadAzAnbarGardaniView AS
SELECT r.ID, a.ID AS AnbarID, r.KalaDarAnbarGardaniID AS KalaID,
       round(coalesce((SELECT sum(m.Mojoodi) FROM dbo.MojoodiAnbar m
                       WHERE m.KalaID = r.KalaDarAnbarGardaniID AND m.AnbarID = a.ID), 0))::int AS Mojoodi,
       round(coalesce(r.MojoodiShomareshShodeh, 0))::int AS MojoodiShomareshShodeh
FROM dbo.Anbar a
JOIN dbo.Sanad s ON s.ID = (SELECT max(g.ID) FROM dbo.Sanad g
                            WHERE g.Type = 'SanadAnbarGardani' AND g.AnbarID = a.ID AND g.Seri = a.SeriAnbarGardani)
JOIN dbo.RadifSanad r ON r.SanadID = s.ID
WHERE a.DarhaleAnbargardani = TRUE;
-- ==== Cashier close-out and fiscal periods ====
-- Shared movement views (one row per debit/credit movement; Bedehkar = debit, Bestankar = credit, both >= 0) and the
-- three summary functions over them. Only confirmed documents count; cancelled ones (State 13 = Abtal) are left out. Opening balances
-- (AvvalDoreh*) are movements with IsAvvalDoreh = TRUE dated at the start of their fiscal period; a positive
-- Mablagh is a debit. Report views can read these views too (running balances, per-document lists).

-- M_Sandoogh: cash of each cashier (Karmand). A receipt debits and a payment credits its first party (TarafAval)
-- with the cash part; the hand-over to central cash has no counter receipt, so it also debits its TarafMoghabel.
DROP VIEW IF EXISTS dbo.MovementSandooghView CASCADE;
CREATE VIEW dbo.MovementSandooghView AS
SELECT s.ID * 10 + 1 AS ID, s.TarafAvalID AS SandooghdarID, s.ID AS SanadID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type = 'Daryaft' THEN coalesce(s.MablaghNaghd, 0) ELSE 0 END AS Bedehkar,
       CASE WHEN s.Type = 'Pardakht' THEN coalesce(s.MablaghNaghd, 0) ELSE 0 END AS Bestankar, FALSE AS IsAvvalDoreh
FROM dbo.Sanad s JOIN dbo.TarafHesab t ON t.ID = s.TarafAvalID AND t.Type = 'Karmand'
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13 AND s.ConfirmDate IS NOT NULL
UNION ALL
SELECT s.ID * 10 + 2, s.TarafMoghabelID, s.ID, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       coalesce(s.MablaghNaghd, 0), 0, FALSE
FROM dbo.Sanad s JOIN dbo.TarafHesab t ON t.ID = s.TarafMoghabelID AND t.Type = 'Karmand'
WHERE s.Type = 'Pardakht' AND s.NoeSanad = 13 AND coalesce(s.State, 0) <> 13 AND s.ConfirmDate IS NOT NULL
UNION ALL
SELECT -a.ID, a.SandooghID, NULL, NULL, NULL, d.TarikhShoro, NULL, a.DorehMaliID, NULL,
       greatest(a.Mablagh, 0), greatest(-a.Mablagh, 0), TRUE
FROM dbo.AvvalDorehSandoogh a JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

-- M_Taraf: ledger of each party: the report ledger dbo.GozareshGardeshTarafHesab without its manual voucher rows
-- (RadifSanadMali, ID 2 × line ID + 1), which the report counts, confirmed or not, and the summaries do not.
DROP VIEW IF EXISTS dbo.MovementTarafHesabView CASCADE;
CREATE VIEW dbo.MovementTarafHesabView AS
SELECT g.*, g.AvvalDoreh AS IsAvvalDoreh FROM dbo.GozareshGardeshTarafHesab g WHERE g.AvvalDoreh OR g.ID = 2 * g.SanadID;

-- M_Bank: each bank account (HesabBanki). Receipts/payments whose first party is the account move their whole
-- total; on other receipts/payments (neither party a bank account, not the hand-over to central cash, not a mirror
-- that DaryaftPardakhtMortabet links to its source) deposit slip rows (ShomarehHesabMa) and, on receipts, card rows
-- (KartKhan.HesabBanki) move the row amount; collected cheques (VosoolTransaction) debit (received) or credit (issued) the account, unless a
-- receipt/payment of an account carries the cheque and so has counted it.
DROP VIEW IF EXISTS dbo.MovementHesabBankiView CASCADE;
CREATE VIEW dbo.MovementHesabBankiView AS
SELECT s.ID * 10 + 1 AS ID, s.TarafAvalID AS HesabBankiID, s.ID AS SanadID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type = 'Daryaft' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bedehkar,
       CASE WHEN s.Type = 'Pardakht' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bestankar,
       TRUE AS IsDaryaftPardakht, FALSE AS IsAvvalDoreh
FROM dbo.Sanad s JOIN dbo.TarafHesab t ON t.ID = s.TarafAvalID AND t.Type = 'HesabBanki'
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13 AND s.ConfirmDate IS NOT NULL
UNION ALL
SELECT r.ID * 10 + 2, coalesce(r.ShomarehHesabMaID, k.HesabBankiID), s.ID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type = 'Daryaft' THEN coalesce(r.Mablagh, 0) ELSE 0 END,
       CASE WHEN s.Type = 'Pardakht' THEN coalesce(r.Mablagh, 0) ELSE 0 END, TRUE, FALSE
FROM dbo.RadifSanad r JOIN dbo.Sanad s ON s.ID = r.SanadID
LEFT JOIN dbo.KartKhan k ON k.ID = r.KartKhanID AND r.Type = 'DaryaftiKartKhan' AND s.Type = 'Daryaft'
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13 AND s.ConfirmDate IS NOT NULL AND coalesce(s.NoeSanad, 0) <> 13
  AND ((r.Type IN ('ElamiehVariz', 'ElamiehVarizYaBardasht') AND r.ShomarehHesabMaID IS NOT NULL) OR k.HesabBankiID IS NOT NULL)
  AND NOT EXISTS (SELECT 1 FROM dbo.TarafHesab t WHERE t.ID IN (s.TarafAvalID, s.TarafMoghabelID) AND t.Type = 'HesabBanki')
  AND s.DaryaftPardakhtMortabetID IS NULL
UNION ALL
SELECT v.ID * 10 + 3, v.HesabBankiID, NULL, NULL, NULL, v.TarikhVosool, NULL, NULL, NULL,
       CASE WHEN c.IsDaryafti THEN c.Mablagh ELSE 0 END, CASE WHEN c.IsDaryafti THEN 0 ELSE c.Mablagh END, FALSE, FALSE
FROM dbo.VosoolTransaction v JOIN dbo.Chek c ON c.ID = v.ChekID
WHERE v.HesabBankiID IS NOT NULL
  AND NOT EXISTS (SELECT 1 FROM dbo.RadifSanad r JOIN dbo.Sanad s ON s.ID = r.SanadID JOIN dbo.TarafHesab t ON t.ID = s.TarafAvalID AND t.Type = 'HesabBanki'
                  WHERE r.ChekID = c.ID AND s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13 AND s.ConfirmDate IS NOT NULL)
UNION ALL
SELECT -a.ID, a.HesabBankiID, NULL, NULL, NULL, d.TarikhShoro, NULL, a.DorehMaliID, NULL,
       greatest(a.Mablagh, 0), greatest(-a.Mablagh, 0), FALSE, TRUE
FROM dbo.AvvalDorehHesabBanki a JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

-- Bank accounts: the receipts / payments of an account (its TarafAval) and its opening balances as in
-- dbo.MovementHesabBankiView, with its collected cheques; as there, lines count only where neither party is an account (a
-- transfer's mirror receipt counts it) and not on a mirror; unlike there, card (KartKhan.HesabBankiID, first) and deposit slip
-- (ShomarehHesabMaID) lines of any type but cheques and on payments too count on the hand-over to central cash. The
-- balance runs per fiscal period (dbo.MovementStart of the row's date) from that period's opening.
-- ID: 3 × document ID, 3 × line ID + 1, 3 × collection ID + 2, − opening ID.
DROP VIEW IF EXISTS dbo.MoroorGardeshMaliHesabBankiView CASCADE;
CREATE VIEW dbo.MoroorGardeshMaliHesabBankiView AS
SELECT x.ID, x.HesabBankiID, h.ShomarehHesabBanki AS OnvanHesabBanki, x.ShomarehSanad, x.NoeSanad, dbo.GozareshOnvanNoeSanad(x.NoeSanad) AS OnvanNoeSanad,
       (CASE WHEN x.IsAvvalDoreh THEN x.Bedehkar ELSE 0 END) AS BedehkariAvalDoreh, (CASE WHEN x.IsAvvalDoreh THEN x.Bestankar ELSE 0 END) AS BestankariAvalDoreh,
       (CASE WHEN x.IsAvvalDoreh THEN 0 ELSE x.Bestankar END) AS BestankariTeyDoreh, (CASE WHEN x.IsAvvalDoreh THEN 0 ELSE x.Bedehkar END) AS BedehkariTeyDoreh,
       to_char(x.Tarikh, 'YYYY/MM/DD') AS Tarikh, dbo.GozareshTarikhShamsi(x.Tarikh) AS TarikhShamsi,
       sum(x.Bedehkar - x.Bestankar) OVER (PARTITION BY x.HesabBankiID, dbo.MovementStart(x.Tarikh) ORDER BY NOT x.IsAvvalDoreh, x.Tarikh, x.SanadID, x.ID) AS MandehTajamoeiPayanDoreh,
       x.SanadID, x.SanadID IS NOT NULL AS IsDaryaftPardakht
FROM (SELECT CASE WHEN m.IsAvvalDoreh THEN m.ID WHEN m.SanadID IS NULL THEN 3 * (m.ID / 10) + 2 ELSE 3 * m.SanadID END AS ID,
             m.HesabBankiID, m.SanadID, m.ShomarehSanad, m.NoeSanad, m.Tarikh, m.Bedehkar, m.Bestankar, m.IsAvvalDoreh
      FROM dbo.MovementHesabBankiView m WHERE m.SanadID IS NULL OR m.ID = 10 * m.SanadID + 1
      UNION ALL
      SELECT 3 * r.ID + 1, coalesce(kk.HesabBankiID, r.ShomarehHesabMaID), s.ID, s.ShomarehSanad, s.NoeSanad, s.Tarikh,
             (CASE WHEN s.Type = 'Daryaft' THEN coalesce(r.Mablagh, 0) ELSE 0 END), (CASE WHEN s.Type = 'Pardakht' THEN coalesce(r.Mablagh, 0) ELSE 0 END), FALSE
      FROM dbo.RadifSanad r JOIN dbo.Sanad s ON s.ID = r.SanadID
      LEFT JOIN dbo.KartKhan kk ON kk.ID = r.KartKhanID
      LEFT JOIN dbo.TarafHesab b ON b.ID IN (s.TarafAvalID, s.TarafMoghabelID) AND b.Type = 'HesabBanki'
      WHERE s.Type IN ('Daryaft', 'Pardakht') AND s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) <> 13 AND b.ID IS NULL
        AND s.DaryaftPardakhtMortabetID IS NULL AND r.ChekID IS NULL AND coalesce(kk.HesabBankiID, r.ShomarehHesabMaID) IS NOT NULL) x
JOIN dbo.TarafHesab h ON h.ID = x.HesabBankiID;

-- Per cashier: opening debit/credit (before az, with the period's opening balance), debit/credit in [az, ta],
-- cumulative balance at ta (debit positive).
DROP FUNCTION IF EXISTS dbo.KholasehMoroorGardeshMaliSandooghdar(timestamp, timestamp, int);
CREATE FUNCTION dbo.KholasehMoroorGardeshMaliSandooghdar(az timestamp, ta timestamp, shobeh int)
RETURNS TABLE (ID int, SandooghdarID int, OnvanSandooghdar varchar, BedehkariTeyDoreh numeric, BestankariTeyDoreh numeric,
               BedehkariAvalDoreh numeric, BestankariAvalDoreh numeric, MandehTajamoeiPayanDoreh numeric)
LANGUAGE sql STABLE AS $$
  SELECT m.SandooghdarID, m.SandooghdarID, max(trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')))::varchar,
         sum(CASE WHEN aval THEN 0 ELSE m.Bedehkar END), sum(CASE WHEN aval THEN 0 ELSE m.Bestankar END),
         sum(CASE WHEN aval THEN m.Bedehkar ELSE 0 END), sum(CASE WHEN aval THEN m.Bestankar ELSE 0 END),
         sum(m.Bedehkar - m.Bestankar)
  FROM (SELECT v.*, (v.IsAvvalDoreh OR v.Tarikh < az) AS aval FROM dbo.MovementSandooghView v) m
  JOIN dbo.TarafHesab t ON t.ID = m.SandooghdarID
  WHERE coalesce(m.ShobehID, shobeh) = shobeh AND m.Tarikh <= ta
    AND CASE WHEN m.IsAvvalDoreh THEN m.Tarikh = dbo.MovementStart(az) ELSE m.Tarikh >= dbo.MovementStart(az) END
  GROUP BY m.SandooghdarID
$$;

-- Per party: as above; MandehTajamoeiKolDoreh is the balance of the movements in [az, ta] alone.
DROP FUNCTION IF EXISTS dbo.KholasehMoroorGardeshMaliTarafHesab(timestamp, timestamp, int);
CREATE FUNCTION dbo.KholasehMoroorGardeshMaliTarafHesab(az timestamp, ta timestamp, shobeh int)
RETURNS TABLE (ID int, TarafHesabID int, OnvanTarafHesab varchar, BedehkariTeyDoreh numeric, BestankariTeyDoreh numeric,
               BedehkariAvalDoreh numeric, BestankariAvalDoreh numeric, MandehTajamoeiPayanDoreh numeric, MandehTajamoeiKolDoreh numeric)
LANGUAGE sql STABLE AS $$
  SELECT m.TarafHesabID, m.TarafHesabID, max(trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')))::varchar,
         sum(CASE WHEN aval THEN 0 ELSE m.Bedehkar END), sum(CASE WHEN aval THEN 0 ELSE m.Bestankar END),
         sum(CASE WHEN aval THEN m.Bedehkar ELSE 0 END), sum(CASE WHEN aval THEN m.Bestankar ELSE 0 END),
         sum(m.Bedehkar - m.Bestankar), sum(CASE WHEN aval THEN 0 ELSE m.Bedehkar - m.Bestankar END)
  FROM (SELECT v.*, (v.IsAvvalDoreh OR v.Tarikh < az) AS aval FROM dbo.MovementTarafHesabView v) m
  JOIN dbo.TarafHesab t ON t.ID = m.TarafHesabID
  WHERE coalesce(m.ShobehID, shobeh) = shobeh AND m.Tarikh <= ta
    AND CASE WHEN m.IsAvvalDoreh THEN m.Tarikh = dbo.MovementStart(az) ELSE m.Tarikh >= dbo.MovementStart(az) END
  GROUP BY m.TarafHesabID
$$;

-- Per bank account (optionally one account): as for parties.
DROP FUNCTION IF EXISTS dbo.KholasehMoroorGardeshMaliHesabBanki(timestamp, timestamp, int, int);
CREATE FUNCTION dbo.KholasehMoroorGardeshMaliHesabBanki(az timestamp, ta timestamp, shobeh int, hesabBanki int)
RETURNS TABLE (ID int, HesabBankiID int, OnvanHesabBanki varchar, BedehkariTeyDoreh numeric, BestankariTeyDoreh numeric,
               BedehkariAvalDoreh numeric, BestankariAvalDoreh numeric, MandehTajamoeiPayanDoreh numeric, MandehTajamoeiKolDoreh numeric)
LANGUAGE sql STABLE AS $$
  SELECT m.HesabBankiID, m.HesabBankiID, max(trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, '')))::varchar,
         sum(CASE WHEN aval THEN 0 ELSE m.Bedehkar END), sum(CASE WHEN aval THEN 0 ELSE m.Bestankar END),
         sum(CASE WHEN aval THEN m.Bedehkar ELSE 0 END), sum(CASE WHEN aval THEN m.Bestankar ELSE 0 END),
         sum(m.Bedehkar - m.Bestankar), sum(CASE WHEN aval THEN 0 ELSE m.Bedehkar - m.Bestankar END)
  FROM (SELECT v.*, (v.IsAvvalDoreh OR v.Tarikh < az) AS aval FROM dbo.MovementHesabBankiView v) m
  JOIN dbo.TarafHesab t ON t.ID = m.HesabBankiID
  WHERE coalesce(m.ShobehID, shobeh) = shobeh AND m.Tarikh <= ta AND (hesabBanki IS NULL OR m.HesabBankiID = hesabBanki)
    AND CASE WHEN m.IsAvvalDoreh THEN m.Tarikh = dbo.MovementStart(az) ELSE m.Tarikh >= dbo.MovementStart(az) END
  GROUP BY m.HesabBankiID
$$;

-- ==== Master data: a party's turnover summary (TarafHesab.Mandeh) ====
-- The row of party p_tarafhesab in dbo.KholasehMoroorGardeshMaliTarafHesab.
CREATE OR REPLACE FUNCTION dbo.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(p_az timestamp, p_ta timestamp, p_tarafhesab int, p_shobeh int)
RETURNS TABLE (ID int, TarafHesabID int, OnvanTarafHesab varchar, BedehkariTeyDoreh numeric, BestankariTeyDoreh numeric,
  BedehkariAvalDoreh numeric, BestankariAvalDoreh numeric, MandehTajamoeiPayanDoreh numeric, MandehTajamoeiKolDoreh numeric)
LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo.KholasehMoroorGardeshMaliTarafHesab(p_az, p_ta, p_shobeh) k WHERE k.TarafHesabID = p_tarafhesab
$$;

-- ==== Sales ====

-- Credit customers: for one party, its credit limit, the unsettled balance of its confirmed, not cancelled credit
-- (IsEtebari) sales invoices dated in [az, ta] in branch shobeh, and the credit left. One row for the party.
CREATE OR REPLACE FUNCTION dbo.MoshtarianEtebariView(az timestamp, ta timestamp, tarafhesab int, shobeh int)
RETURNS TABLE (ID int, TarafHesabID int, Nam varchar, NamKhanevadegi varchar, Code int, MizanEtebar numeric,
               EtebariTasviehNashodeh numeric, MandehEtebar numeric)
LANGUAGE sql STABLE AS $$
  SELECT t.ID, t.ID, t.Nam::varchar, t.NamKhanevadegi::varchar, t.Code, COALESCE(t.MizanEtebar, 0)::numeric, bedehi.Mablagh,
         COALESCE(t.MizanEtebar, 0) - bedehi.Mablagh
  FROM dbo.TarafHesab t
  CROSS JOIN LATERAL (
    SELECT COALESCE(SUM(f.Mandeh), 0)::numeric AS Mablagh FROM dbo.Sanad f
    WHERE f.Type = 'FactorForoosh' AND f.MoshtariID = t.ID AND f.IsEtebari = TRUE AND f.ConfirmDate IS NOT NULL
      AND COALESCE(f.State, 0) <> 13 AND f.ShobehID = shobeh AND f.Tarikh::date BETWEEN az::date AND ta::date) bedehi
  WHERE t.ID = tarafhesab;
$$;
