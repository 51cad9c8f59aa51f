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
