using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mercury.Framework;
using NHibernate;
using NHibernate.Linq;

namespace Forooshgah
{
    /// <summary>
    /// The data and settings context of the business layer: the entity sets as live queries on the current
    /// session, the settings and states singletons read from storage, and the summary functions.
    /// </summary>
    public partial class ForooshgahContext : MercuryContext
    {
        private static ISession Session => CurrentSession;

        private static IQueryable<T> Set<T>() => Session.Query<T>();

        #region Entity sets

        public static IQueryable<DorehMali> ActiveFiscalYear => DorehMaliFaal;
        public static IQueryable<Anbar> Anbar => Set<Anbar>();
        public static IQueryable<Arz> Arz => Set<Arz>();
        public static IQueryable<AsnadDaryaftPardakhtForFactor> AsnadDaryaftPardakhtForFactor => Set<AsnadDaryaftPardakhtForFactor>();
        public static IQueryable<AvvalDorehHesabBanki> AvvalDorehHesabBanki => Set<AvvalDorehHesabBanki>();
        public static IQueryable<AvvalDorehKala> AvvalDorehKala => Set<AvvalDorehKala>();
        public static IQueryable<AvvalDorehSandoogh> AvvalDorehSandoogh => Set<AvvalDorehSandoogh>();
        public static IQueryable<AvvalDorehTarafHesab> AvvalDorehTarafHesab => Set<AvvalDorehTarafHesab>();
        public static IQueryable<AvvalDorehTarafHesab> AvvalDorehTarafHesabWithoutFetch => Set<AvvalDorehTarafHesab>();
        public static IQueryable<BargashtAzForoosh> BargashtAzForoosh => Set<BargashtAzForoosh>();
        public static IQueryable<Chek> Chek => Set<Chek>();
        public static IQueryable<Daryaft> Daryaft => Set<Daryaft>();
        public static IQueryable<DaryaftPardakhtChek> DaryaftPardakhtChek => Set<DaryaftPardakhtChek>();
        public static IQueryable<DaryaftPardakhtChek> DaryaftPardakhtChekWithoutFetch => Set<DaryaftPardakhtChek>();
        public static IQueryable<Anbar> DefaultAnbar => Set<Anbar>();
        public static IQueryable<NoeForoosh> DefaultNoeForoosh => Set<NoeForoosh>();
        /// <summary>The walk-in customer (TarafHesab 1).</summary>
        public static IQueryable<ShakhsHaghighi> DefaultShakhsHaghighi => Set<ShakhsHaghighi>().Where(shakhs => shakhs.ID == 1);
        public static IQueryable<DorehMali> DorehMali => Set<DorehMali>();
        /// <summary>The open fiscal period.</summary>
        public static IQueryable<DorehMali> DorehMaliFaal => Set<DorehMali>().Where(doreh => doreh.Vaziyat == true);
        public static IQueryable<FactorForoosh> FactorForoosh => Set<FactorForoosh>();
        public static IQueryable<FactorForoosh> FactorForooshWithoutTakhfifha => Set<FactorForoosh>();
        public static IQueryable<FactorKharid> FactorKharid => Set<FactorKharid>();
        public static IQueryable<GoroohKala> GoroohKala => Set<GoroohKala>();
        public static IQueryable<HesabBanki> HesabBanki => Set<HesabBanki>();
        public static IQueryable<HesabMoein> HesabMoein => Set<HesabMoein>();
        public static IQueryable<Kala> Kala => Set<Kala>();
        public static IQueryable<Kala> KalaWithoutFetch => Set<Kala>();
        public static IQueryable<Karmand> Karmand => Set<Karmand>();
        public static IQueryable<MojoodiAnbar> MojoodiAnbar => Set<MojoodiAnbar>();
        public static IQueryable<NoeSanadAnbar> NoeSanadAnbar => Set<NoeSanadAnbar>();
        public static IQueryable<OdatKharid> OdatKharid => Set<OdatKharid>();
        public static IQueryable<Pardakht> Pardakht => Set<Pardakht>();
        public static IQueryable<Pardakht> PardakhtWithoutFetch => Set<Pardakht>();
        public static IQueryable<Sanad> Sanad => Set<Sanad>();
        public static IQueryable<SanadAnbar> SanadAnbar => Set<SanadAnbar>();
        public static IQueryable<SanadAnbarGardani> SanadAnbarGardani => Set<SanadAnbarGardani>();
        public static IQueryable<SanadDaryaftPardakht> SanadDaryaftPardakht => Set<SanadDaryaftPardakht>();
        public static IQueryable<SanadHesabSandooghdar> SanadHesabSandooghdarForList => Set<SanadHesabSandooghdar>();
        public static IQueryable<SanadKala> SanadKala => Set<SanadKala>();
        public static IQueryable<SanadMaliat> SanadMaliat => Set<SanadMaliat>();
        public static IQueryable<SanadTasvieh> SanadTasvieh => Set<SanadTasvieh>();
        public static IQueryable<Sanad> SanadWithoutFetch => Set<Sanad>();
        /// <summary>The employees who are cashiers.</summary>
        public static IQueryable<Karmand> Sandooghdar => Set<Karmand>().Where(karmand => karmand.Sandooghdar == true);
        /// <summary>The central cash box (Karmand 3).</summary>
        public static IQueryable<Karmand> SandooghMarkazi => Set<Karmand>().Where(karmand => karmand.ID == 3);
        public static IQueryable<Sefaresh> Sefaresh => Set<Sefaresh>();
        public static IQueryable<TarafHesab> TarafHesab => Set<TarafHesab>();
        public static IQueryable<TarafHesabBirooni> TarafHesabBirooni => Set<TarafHesabBirooni>();
        public static IQueryable<UserRole> UserRole => Set<UserRole>();
        public static IQueryable<UserSetting> UserSetting => Set<UserSetting>();
        public static IQueryable<VahedKala> VahedKala => Set<VahedKala>();
        public static IQueryable<VahedSenfi> VahedSenfi => Set<VahedSenfi>();

        #endregion

        #region Settings, states and flags

        private static User LoggedInUser => LoggedInSandooghdar?.User;

        public static AnbarGardaniSettings AnbarGardaniSettings => Session.GetSettings<AnbarGardaniSettings>();
        public static AnbarSettings AnbarSettings => Session.GetSettings<AnbarSettings>();
        public static DorehMaliUserSettings DorehMaliUserSettings => Session.GetSettings<DorehMaliUserSettings>(LoggedInUser);
        public static MaliStates MaliStates => Session.GetSettings<MaliStates>();
        public static OmoomiSettings OmoomiSettings => Session.GetSettings<OmoomiSettings>();
        public static SanadSettings SanadSettings => Session.GetSettings<SanadSettings>();
        public static SanadStates SanadStates => Session.GetSettings<SanadStates>();
        public static ShobehUserSettings ShobehUserSettings => Session.GetSettings<ShobehUserSettings>(LoggedInUser);
        public static ShomarehSanadSettings ShomarehSanadSettings => Session.GetSettings<ShomarehSanadSettings>();
        public static TakhfifUserSettings TakhfifUserSettings => Session.GetSettings<TakhfifUserSettings>(LoggedInUser);
        public static ValidationSettings ValidationSettings => Session.GetSettings<ValidationSettings>();

        /// <summary>The cashier of the logged-in user; null when nobody is logged in.</summary>
        public static Karmand LoggedInSandooghdar { get; set; }

        /// <summary>Initial setup: no document has been recorded yet.</summary>
        public static bool Rahandazi => !Set<Sanad>().Any();

        public static bool Seriali => SanadSettings.ForooshSeriali == true;

        public static bool SodoorAvvalDorehAvailable => OmoomiSettings.SodoorAvvalDorehAvailable == true;

        #endregion

        #region Functions

        /// <summary>True when the user's current fiscal period is the open one.</summary>
        public static bool DorehMaliJariIsDorehMaliFaal()
        {
            var dorehMaliFaal = DorehMaliFaal.FirstOrDefault();
            return dorehMaliFaal != null && DorehMaliUserSettings.DorehMaliJari == dorehMaliFaal.ID;
        }

        /// <summary>Evicts an entity, or each entity of a list, from the session.</summary>
        public static void EvictEntity(object entity)
        {
            if (entity is IEnumerable list)
                foreach (var item in list)
                    Session.Evict(item);
            else if (entity != null)
                Session.Evict(entity);
        }

        /// <summary>Loads the discount rows of each row of the invoice.</summary>
        public static void FillTakhfifha(FactorForoosh factor)
        {
            foreach (var radif in factor.Radifha)
                NHibernateUtil.Initialize(radif.PersistentTakhfifha);
        }

        /// <summary>The discount rows of the invoice's rows.</summary>
        public static List<RadifTakhfif> RadifTakhfif(int factorId)
            => Set<RadifTakhfif>().Where(radifTakhfif => radifTakhfif.RadifSanadForoosh.Sanad.ID == factorId).ToList();

        public static IQueryable<SanadTasvieh> SanadTasviehBase(List<int> ids)
            => Set<SanadTasvieh>().Where(sanadTasvieh => ids.Contains(sanadTasvieh.ID));

        /// <summary>The settlements dated in the range, read into memory so that callers can filter on their rows.</summary>
        public static IQueryable<SanadTasvieh> SanadTasviehForTasviehSandooghdar(DateTime azTarikh, DateTime taTarikh)
            => Set<SanadTasvieh>().Where(sanadTasvieh => sanadTasvieh.Tarikh >= azTarikh && sanadTasvieh.Tarikh <= taTarikh).ToList().AsQueryable();

        /// <summary>Cash turnover per cashier (SQL function over dbo.MovementSandooghView).</summary>
        public static IQueryable<KholasehMoroorGardeshMaliSandooghdar> KholasehMoroorGardeshMaliSandooghdar(DateTime azTarikh, DateTime taTarikh, int shobeh)
            => Summary<KholasehMoroorGardeshMaliSandooghdar>("KholasehMoroorGardeshMaliSandooghdar(:az, :ta, :shobeh)", azTarikh, taTarikh, shobeh).AsQueryable();

        /// <summary>Turnover per party (SQL function over dbo.MovementTarafHesabView).</summary>
        public static List<KholasehMoroorGardeshMaliTarafHesab> KholasehMoroorGardeshMaliTarafHesab(DateTime azTarikh, DateTime taTarikh, int shobeh)
            => Summary<KholasehMoroorGardeshMaliTarafHesab>("KholasehMoroorGardeshMaliTarafHesab(:az, :ta, :shobeh)", azTarikh, taTarikh, shobeh);

        /// <summary>
        /// The turnover summary of one party (dbo.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh); null when there is
        /// no such party. The row is keyed by the party's ID, so it is read as a fresh object outside the session cache.
        /// </summary>
        public static KholasehMoroorGardeshMaliTarafHesab KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(DateTime azTarikh, DateTime taTarikh, int tarafHesabId, int shobeh)
            => Session.CreateSQLQuery("select * from dbo.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(:az, :ta, :id, :shobeh)")
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<KholasehMoroorGardeshMaliTarafHesab>())
                .SetParameter("az", azTarikh).SetParameter("ta", taTarikh).SetParameter("id", tarafHesabId).SetParameter("shobeh", shobeh)
                .List<KholasehMoroorGardeshMaliTarafHesab>().FirstOrDefault();

        /// <summary>Turnover per bank account, or of one account (SQL function over dbo.MovementHesabBankiView).</summary>
        public static List<KholasehMoroorGardeshMaliHesabBanki> KholasehMoroorGardeshMaliHesabBanki(DateTime azTarikh, DateTime taTarikh, int shobeh, int? hesabBanki)
            => Summary<KholasehMoroorGardeshMaliHesabBanki>("KholasehMoroorGardeshMaliHesabBanki(:az, :ta, :shobeh, :id)", azTarikh, taTarikh, shobeh, hesabBanki);

        /// <summary>
        /// The rows of a summary function (id: the one account or party the function names with :id); evicted, because
        /// the rows are keyed by account and differ between calls.
        /// </summary>
        private static List<T> Summary<T>(string function, DateTime azTarikh, DateTime taTarikh, int shobeh, int? id = null)
        {
            var query = Session.CreateSQLQuery("select * from dbo." + function).AddEntity(typeof(T))
                .SetParameter("az", azTarikh).SetParameter("ta", taTarikh).SetParameter("shobeh", shobeh);
            if (function.Contains(":id"))
                query.SetParameter("id", id, NHibernateUtil.Int32);
            var rows = query.List<T>().ToList();
            EvictEntity(rows);
            return rows;
        }

        /// <summary>The party's credit limit and unsettled credit invoices (SQL function dbo.MoshtarianEtebariView).</summary>
        public static List<MoshtarianEtebari> MoshtarianEtebari(DateTime azTarikh, DateTime taTarikh, int tarafHesabId, int shobeh)
            => Summary<MoshtarianEtebari>("MoshtarianEtebariView(:az, :ta, :id, :shobeh)", azTarikh, taTarikh, shobeh, tarafHesabId);

        #endregion
    }
}

// Namespaces that files of the business layer name in `using` lines only.
namespace Forooshgah.SharedRules { }
namespace Forooshgah.SharedTypes { }
namespace Forooshgah.Properties { }
namespace Forooshgah.Base { }
