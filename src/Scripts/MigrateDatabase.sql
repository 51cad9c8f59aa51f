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

-- Warehouse slip types by code; 5 is the opening-stock slip.
INSERT INTO dbo.NoeSanadAnbar (ID, Onvan, Code, Voroodi, Systemi) VALUES
  (1, 'حواله انتقال', 'HavalehEnteghal', -1, TRUE),
  (2, 'رسید انتقال', 'ResidEnteghal', 1, TRUE),
  (3, 'کسری انبارگردانی', 'KasriAnbarGardani', -1, TRUE),
  (4, 'سرک انبارگردانی', 'SarakAnbarGardani', 1, TRUE),
  (5, 'افتتاحیه انبار', 'EftetahiyehAnbar', 1, TRUE)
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

-- Identity sequences moved past the seeded IDs.
SELECT setval(pg_get_serial_sequence('dbo.tarafhesab', 'id'), (SELECT max(ID) FROM dbo.TarafHesab));
SELECT setval(pg_get_serial_sequence('dbo.vahedsenfi', 'id'), (SELECT max(ID) FROM dbo.VahedSenfi));
SELECT setval(pg_get_serial_sequence('dbo.arz', 'id'), (SELECT max(ID) FROM dbo.Arz));
SELECT setval(pg_get_serial_sequence('dbo.noeforoosh', 'id'), (SELECT max(ID) FROM dbo.NoeForoosh));
SELECT setval(pg_get_serial_sequence('dbo.noesanadanbar', 'id'), (SELECT max(ID) FROM dbo.NoeSanadAnbar));
SELECT setval(pg_get_serial_sequence('dbo.hesabmoein', 'id'), (SELECT max(ID) FROM dbo.HesabMoein));
SELECT setval(pg_get_serial_sequence('dbo.dorehmali', 'id'), (SELECT max(ID) FROM dbo.DorehMali));

-- ==== Tax (TTMS export) ====
-- The Jalali date yyyy/MM/dd of a timestamp, for documents whose TarikhShamsi was not set (it is set only by automatic numbering).
CREATE OR REPLACE FUNCTION dbo.MaliatTarikhShamsi(t timestamp) RETURNS varchar LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE
  gy int := extract(year FROM t); gm int := extract(month FROM t); gd int := extract(day FROM t);
  gy2 int := CASE WHEN extract(month FROM t) > 2 THEN extract(year FROM t) + 1 ELSE extract(year FROM t) END;
  days int; jy int; jm int; jd int;
BEGIN
  IF t IS NULL THEN RETURN NULL; END IF;
  days := 355666 + 365 * gy + (gy2 + 3) / 4 - (gy2 + 99) / 100 + (gy2 + 399) / 400 + gd
          + (ARRAY[0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334])[gm];
  jy := -1595 + 33 * (days / 12053); days := days % 12053;
  jy := jy + 4 * (days / 1461); days := days % 1461;
  IF days > 365 THEN jy := jy + (days - 1) / 365; days := (days - 1) % 365; END IF;
  IF days < 186 THEN jm := 1 + days / 31; jd := 1 + days % 31;
  ELSE jm := 7 + (days - 186) / 30; jd := 1 + (days - 186) % 30; END IF;
  RETURN lpad(jy::text, 4, '0') || '/' || lpad(jm::text, 2, '0') || '/' || lpad(jd::text, 2, '0');
END $$;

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
  coalesce(s.TarikhShamsi, dbo.MaliatTarikhShamsi(s.Tarikh)) AS TarikhShamsi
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
-- ==== Master data: a party's turnover summary (TarafHesab.Mandeh) ====
-- One row for party p_tarafhesab in branch p_shobeh: opening debit/credit before p_az, debit/credit in [p_az, p_ta],
-- closing balance (+ = the party owes). Debit: sales invoices and purchase returns (SarJam), payments to the party
-- (Majmoo). Credit: sales returns and purchase invoices (SarJam), receipts from the party (Majmoo). Only confirmed
-- documents that are not cancelled count. The opening balance is AvvalDorehTarafHesab.Mablagh (signed, + = debit) of
-- the fiscal period that holds p_az, plus the movements from that period's start up to p_az. MandehTajamoeiKolDoreh is
-- the balance at the end of that fiscal period.
CREATE OR REPLACE FUNCTION dbo.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(p_az timestamp, p_ta timestamp, p_tarafhesab int, p_shobeh int)
RETURNS TABLE (ID int, TarafHesabID int, OnvanTarafHesab varchar, BedehkariTeyDoreh numeric, BestankariTeyDoreh numeric,
  BedehkariAvalDoreh numeric, BestankariAvalDoreh numeric, MandehTajamoeiPayanDoreh numeric, MandehTajamoeiKolDoreh numeric)
LANGUAGE sql STABLE AS $$
  WITH doreh AS (
    SELECT d.ID, d.TarikhShoro, d.TarikhPayan FROM dbo.DorehMali d
    WHERE d.TarikhShoro <= p_az ORDER BY d.TarikhShoro DESC LIMIT 1),
  gardesh AS (
    SELECT s.Tarikh,
      CASE WHEN s.Type IN ('FactorForoosh', 'OdatKharid') THEN s.SarJam WHEN s.Type = 'Pardakht' THEN s.Majmoo ELSE 0 END AS Bedehkar,
      CASE WHEN s.Type IN ('BargashtAzForoosh', 'FactorKharid') THEN s.SarJam WHEN s.Type = 'Daryaft' THEN s.Majmoo ELSE 0 END AS Bestankar
    FROM dbo.Sanad s
    WHERE s.ConfirmDate IS NOT NULL AND coalesce(s.State, 0) NOT IN (13, 14) AND s.ShobehID = p_shobeh
      AND s.Tarikh <= coalesce((SELECT TarikhPayan FROM doreh), p_ta)
      AND s.Tarikh >= coalesce((SELECT TarikhShoro FROM doreh), '-infinity')
      AND ((s.Type IN ('FactorForoosh', 'BargashtAzForoosh') AND s.MoshtariID = p_tarafhesab)
        OR (s.Type IN ('FactorKharid', 'OdatKharid') AND s.TaminKonandehID = p_tarafhesab)
        OR (s.Type IN ('Daryaft', 'Pardakht') AND s.TarafMoghabelID = p_tarafhesab))),
  jam AS (
    SELECT
      coalesce((SELECT sum(a.Mablagh) FROM dbo.AvvalDorehTarafHesab a
        WHERE a.TarafHesabID = p_tarafhesab AND a.DorehMaliID = (SELECT ID FROM doreh) AND coalesce(a.ShobehID, p_shobeh) = p_shobeh
          AND coalesce(a.State, 0) NOT IN (13, 14)), 0) AS AvvalDoreh,
      coalesce(sum(g.Bedehkar) FILTER (WHERE g.Tarikh < p_az), 0) AS BedehkarGhabl,
      coalesce(sum(g.Bestankar) FILTER (WHERE g.Tarikh < p_az), 0) AS BestankarGhabl,
      coalesce(sum(g.Bedehkar) FILTER (WHERE g.Tarikh >= p_az AND g.Tarikh <= p_ta), 0) AS BedehkarTey,
      coalesce(sum(g.Bestankar) FILTER (WHERE g.Tarikh >= p_az AND g.Tarikh <= p_ta), 0) AS BestankarTey,
      coalesce(sum(g.Bedehkar - g.Bestankar), 0) AS KolDoreh
    FROM gardesh g)
  SELECT t.ID, t.ID, trim(coalesce(t.Nam, '') || ' ' || coalesce(t.NamKhanevadegi, ''))::varchar,
    j.BedehkarTey, j.BestankarTey,
    greatest(j.AvvalDoreh, 0) + j.BedehkarGhabl, greatest(-j.AvvalDoreh, 0) + j.BestankarGhabl,
    j.AvvalDoreh + j.BedehkarGhabl - j.BestankarGhabl + j.BedehkarTey - j.BestankarTey,
    j.AvvalDoreh + j.KolDoreh
  FROM dbo.TarafHesab t CROSS JOIN jam j
  WHERE t.ID = p_tarafhesab
$$;
-- ==== Purchases (issue 6) ====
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
