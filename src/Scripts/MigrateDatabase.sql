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

-- ==== Cashier close-out and fiscal periods ====
-- Shared movement views (one row per debit/credit movement; Bedehkar = debit, Bestankar = credit, both >= 0) and the
-- three summary functions over them. Cancelled documents (State 13 = Abtal) are left out. Opening balances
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
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT s.ID * 10 + 2, s.TarafMoghabelID, s.ID, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       coalesce(s.MablaghNaghd, 0), 0, FALSE
FROM dbo.Sanad s JOIN dbo.TarafHesab t ON t.ID = s.TarafMoghabelID AND t.Type = 'Karmand'
WHERE s.Type = 'Pardakht' AND s.NoeSanad = 13 AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT -a.ID, a.SandooghID, NULL, NULL, NULL, d.TarikhShoro, NULL, a.DorehMaliID, NULL,
       greatest(a.Mablagh, 0), greatest(-a.Mablagh, 0), TRUE
FROM dbo.AvvalDorehSandoogh a JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

-- M_Taraf: ledger of each party. Sales invoices, purchase returns and payments (to TarafMoghabel) are debits;
-- sales returns, purchase invoices and receipts (from TarafMoghabel) are credits.
DROP VIEW IF EXISTS dbo.MovementTarafHesabView CASCADE;
CREATE VIEW dbo.MovementTarafHesabView AS
SELECT s.ID * 10 + 1 AS ID,
       CASE WHEN s.Type IN ('FactorForoosh', 'BargashtAzForoosh') THEN s.MoshtariID
            WHEN s.Type IN ('FactorKharid', 'OdatKharid') THEN s.TaminKonandehID ELSE s.TarafMoghabelID END AS TarafHesabID,
       s.ID AS SanadID, s.NoeSanad, s.ShomarehSanad, s.Tarikh, s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type IN ('FactorForoosh', 'OdatKharid') THEN coalesce(s.SarJam, 0)
            WHEN s.Type = 'Pardakht' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bedehkar,
       CASE WHEN s.Type IN ('BargashtAzForoosh', 'FactorKharid') THEN coalesce(s.SarJam, 0)
            WHEN s.Type = 'Daryaft' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bestankar,
       s.Type IN ('Daryaft', 'Pardakht') AS IsDaryaftPardakht, FALSE AS IsAvvalDoreh
FROM dbo.Sanad s
WHERE s.Type IN ('FactorForoosh', 'BargashtAzForoosh', 'FactorKharid', 'OdatKharid', 'Daryaft', 'Pardakht')
  AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT -a.ID, a.TarafHesabID, NULL, NULL, NULL, d.TarikhShoro, NULL, a.DorehMaliID, a.ShobehID,
       greatest(a.Mablagh, 0), greatest(-a.Mablagh, 0), FALSE, TRUE
FROM dbo.AvvalDorehTarafHesab a JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

-- M_Bank: each bank account (HesabBanki). Receipts/payments whose first party is the account move their whole
-- total; on other receipts/payments (neither party a bank account, not the hand-over to central cash) deposit
-- slip rows (ShomarehHesabMa) and, on receipts, card rows (KartKhan.HesabBanki) move the row amount; collected
-- cheques (VosoolTransaction) debit (received) or credit (issued) the account.
DROP VIEW IF EXISTS dbo.MovementHesabBankiView CASCADE;
CREATE VIEW dbo.MovementHesabBankiView AS
SELECT s.ID * 10 + 1 AS ID, s.TarafAvalID AS HesabBankiID, s.ID AS SanadID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type = 'Daryaft' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bedehkar,
       CASE WHEN s.Type = 'Pardakht' THEN coalesce(s.Majmoo, 0) ELSE 0 END AS Bestankar,
       TRUE AS IsDaryaftPardakht, FALSE AS IsAvvalDoreh
FROM dbo.Sanad s JOIN dbo.TarafHesab t ON t.ID = s.TarafAvalID AND t.Type = 'HesabBanki'
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13
UNION ALL
SELECT r.ID * 10 + 2, coalesce(r.ShomarehHesabMaID, k.HesabBankiID), s.ID, s.NoeSanad, s.ShomarehSanad, s.Tarikh,
       s.TarikhShamsi, s.DorehMaliID, s.ShobehID,
       CASE WHEN s.Type = 'Daryaft' THEN coalesce(r.Mablagh, 0) ELSE 0 END,
       CASE WHEN s.Type = 'Pardakht' THEN coalesce(r.Mablagh, 0) ELSE 0 END, TRUE, FALSE
FROM dbo.RadifSanad r JOIN dbo.Sanad s ON s.ID = r.SanadID
LEFT JOIN dbo.KartKhan k ON k.ID = r.KartKhanID AND r.Type = 'DaryaftiKartKhan' AND s.Type = 'Daryaft'
WHERE s.Type IN ('Daryaft', 'Pardakht') AND coalesce(s.State, 0) <> 13 AND coalesce(s.NoeSanad, 0) <> 13
  AND ((r.Type IN ('ElamiehVariz', 'ElamiehVarizYaBardasht') AND r.ShomarehHesabMaID IS NOT NULL) OR k.HesabBankiID IS NOT NULL)
  AND NOT EXISTS (SELECT 1 FROM dbo.TarafHesab t WHERE t.ID IN (s.TarafAvalID, s.TarafMoghabelID) AND t.Type = 'HesabBanki')
UNION ALL
SELECT v.ID * 10 + 3, v.HesabBankiID, NULL, NULL, NULL, v.TarikhVosool, NULL, NULL, NULL,
       CASE WHEN c.IsDaryafti THEN c.Mablagh ELSE 0 END, CASE WHEN c.IsDaryafti THEN 0 ELSE c.Mablagh END, FALSE, FALSE
FROM dbo.VosoolTransaction v JOIN dbo.Chek c ON c.ID = v.ChekID
WHERE v.HesabBankiID IS NOT NULL
UNION ALL
SELECT -a.ID, a.HesabBankiID, NULL, NULL, NULL, d.TarikhShoro, NULL, a.DorehMaliID, NULL,
       greatest(a.Mablagh, 0), greatest(-a.Mablagh, 0), FALSE, TRUE
FROM dbo.AvvalDorehHesabBanki a JOIN dbo.DorehMali d ON d.ID = a.DorehMaliID;

-- The start of the fiscal period that holds az (or -infinity): movements count from there, and the opening
-- balances of that period only, so that earlier periods are not counted twice.
CREATE OR REPLACE FUNCTION dbo.MovementStart(az timestamp) RETURNS timestamp LANGUAGE sql STABLE AS $$
  SELECT coalesce(max(d.TarikhShoro), '-infinity'::timestamp) FROM dbo.DorehMali d WHERE d.TarikhShoro <= az
$$;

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

-- The opening-stock slip sets the stock of the new period to the carried quantity (Voroodi 0, as SanadAnbar.AfterConfirm
-- expects: the slip counts as an addition only while a single fiscal period exists); with 1 closing a period doubled the stock.
UPDATE dbo.NoeSanadAnbar SET Voroodi = 0 WHERE Code = 'EftetahiyehAnbar';
