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
