/*
 * Builds, validates, confirms and deletes a cashier's settlement, an entity derived from Sanad.
 * Create collects the cashier's open documents for a date range and turns them into summary rows
 * in Kholase: one per document type, then an other-receipts row and an other-payments row. Along
 * the way it gathers cheques into ChekHa and raises the cheque counter and deposit total, then
 * derives every settlement total from the summary rows. AfterConfirm turns those totals into a
 * hand-over Pardakht, confirms it and links the collected document IDs to this settlement with one
 * SQL update. DeleteSanadHesabSandooghdar undoes that work, DeleteAvailable decides when it may
 * run, and the static properties carry the last Create results across instances.
 */
using Commons.Reactive;
using Forooshgah;
using Mercury.Framework;
using Mercury.Framework.Json;
using NHibernate.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Linq;

namespace Forooshgah
{
   /// <summary>
   /// Class information:
   /// 
   /// this class is the sanad of account with sandooghdar
   /// </summary>
   [EntityInfo(Name = "SanadHesabSandooghdar")]
   public class SanadHesabSandooghdar : Sanad
   {
      #region Persistent properties

      /// <summary>
      /// Null means no earlier settlement date is known. The constructor seeds it from
      /// EntityObject.DefaultDate, and Create replaces it with the latest stored settlement's
      /// Tarikh when one exists.
      /// </summary>
      private System.Nullable<System.DateTime> _TarikhAkharinTasvieh;

      #region Persistent property TarikhAkharinTasvieh

      /// <summary>
      /// نمایشگر تاریخ آخرین تسویه قبل از تاریخ دوره مالی فعلی
      /// </summary>
      [EntityPropertyInfo(Name = "TarikhAkharinTasvieh")]
      public virtual System.Nullable<System.DateTime> TarikhAkharinTasvieh
      {
         get {
            return _TarikhAkharinTasvieh;
         }
         set
         { 
            System.Nullable<System.DateTime> oldValue = _TarikhAkharinTasvieh;
            _TarikhAkharinTasvieh = value;
            // The event is raised on every assignment, even when the new value equals the old one,
            // and it carries both values.
            OnPropertyChanged("TarikhAkharinTasvieh", oldValue, value);
         }
      }

      #endregion

      #region Persistent property SandooghdarForooshgah

      /// <summary>
      /// Backing field for the required cashier reference. The setter keeps the separate
      /// SandooghdarForooshgahID column in step with it.
      /// </summary>
      private Karmand _SandooghdarForooshgah;
      /// <summary>
      /// سندوق دار فروشگاه
      /// </summary>
      [EntityPropertyInfo(Name = "SandooghdarForooshgah", ManyToOneColumns = "SandooghdarForooshgahID")]
      [Required]
      public virtual Karmand SandooghdarForooshgah
      {
         get {
            return _SandooghdarForooshgah;
         }
         set
         { 
            Karmand oldValue = _SandooghdarForooshgah;
            _SandooghdarForooshgah = value;
            
               // When ForeignKeyInsertUpdate is false, the ID column follows the reference: a
               // Karmand copies its ID and null clears the ID to null. When the flag is true, the
               // ID is left as it stands.
               if (!ForeignKeyInsertUpdate)
               {
                  if (_SandooghdarForooshgah != null)
                     SandooghdarForooshgahID = _SandooghdarForooshgah.ID;
                  else
                     SandooghdarForooshgahID = default(int?);
               }
            // The new reference is validated before listeners hear of the change, so an error set
            // here is already in place when OnPropertyChanged fires.
            this.Validate_Entity("SandooghdarForooshgah", SandooghdarForooshgah);
            OnPropertyChanged("SandooghdarForooshgah", (object)oldValue, (object)value);
         }
      }

      /// <summary>
      /// Foreign-key column named by ManyToOneColumns on SandooghdarForooshgah, and normally
      /// written only through that setter.
      /// </summary>
      [EntityPropertyInfo(Name = "SandooghdarForooshgahID", IsForeignKeyProperty = true)]
      public virtual int? SandooghdarForooshgahID { get; set; }

      #endregion

      #region Persistent property NamSandooghdar

      /// <summary>
      /// Create fills this as Nam, a space, then NamKhanevadegi. Create also finds the previous
      /// settlement by comparing this exact string.
      /// </summary>
      private string _NamSandooghdar;
      /// <summary>
      /// مقدار نام کامل سند دار
      /// </summary>
      [EntityPropertyInfo(Name = "NamSandooghdar")]
      public virtual string NamSandooghdar
      {
         get {
            return _NamSandooghdar;
         }
         set
         { 
            string oldValue = _NamSandooghdar;
            _NamSandooghdar = value;
            OnPropertyChanged("NamSandooghdar", oldValue, value);
         }
      }

      #endregion

      #region Persistent property MablaghDaryaftPardakht

      private decimal _MablaghDaryaftPardakht;
      /// <summary>
      /// مبلغ دریافت پرداخت
      /// </summary>
      [EntityPropertyInfo(Name = "MablaghDaryaftPardakht")]
      public virtual decimal MablaghDaryaftPardakht
      {
         get {
            return _MablaghDaryaftPardakht;
         }
         set
         { 
            decimal oldValue = _MablaghDaryaftPardakht;
            _MablaghDaryaftPardakht = value;
            OnPropertyChanged("MablaghDaryaftPardakht", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamMabaleghSharjShodehBehSandoogh

      /// <summary>
      /// Create sums Majmoo over the Pardakht documents linked from Radifha rows whose Type is the
      /// charge label. No such rows gives 0.
      /// </summary>
      private decimal _JamMabaleghSharjShodehBehSandoogh;
      /// <summary>
      /// مبلغ مبالغ شارژ شده به صندوق
      /// </summary>
      [EntityPropertyInfo(Name = "JamMabaleghSharjShodehBehSandoogh")]
      public virtual decimal JamMabaleghSharjShodehBehSandoogh
      {
         get {
            return _JamMabaleghSharjShodehBehSandoogh;
         }
         set
         { 
            decimal oldValue = _JamMabaleghSharjShodehBehSandoogh;
            _JamMabaleghSharjShodehBehSandoogh = value;
            OnPropertyChanged("JamMabaleghSharjShodehBehSandoogh", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamDaryaftHayeNaghdiAzFactorHa

      /// <summary>
      /// Create sets this to the MablaghNaghd sum of the FactorForoosh, Sefaresh and OdatKharid
      /// summary rows.
      /// </summary>
      private decimal _JamDaryaftHayeNaghdiAzFactorHa;
      /// <summary>
      /// مبلغ جمع دریافت های نقدی از فاکتور ها
      /// </summary>
      [EntityPropertyInfo(Name = "JamDaryaftHayeNaghdiAzFactorHa")]
      public virtual decimal JamDaryaftHayeNaghdiAzFactorHa
      {
         get {
            return _JamDaryaftHayeNaghdiAzFactorHa;
         }
         set
         { 
            decimal oldValue = _JamDaryaftHayeNaghdiAzFactorHa;
            _JamDaryaftHayeNaghdiAzFactorHa = value;
            OnPropertyChanged("JamDaryaftHayeNaghdiAzFactorHa", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamKolMojoodiNaghdNazdSandoogh

      /// <summary>
      /// The signed cash balance: the cash of incoming summary rows less the cash of outgoing ones.
      /// It can be negative and is used as the cap in CustomValidate.
      /// </summary>
      private decimal _JamKolMojoodiNaghdNazdSandoogh;
      /// <summary>
      /// مبلغ جمع کل موجودی نقد نزد صندوق
      /// </summary>
      [EntityPropertyInfo(Name = "JamKolMojoodiNaghdNazdSandoogh")]
      public virtual decimal JamKolMojoodiNaghdNazdSandoogh
      {
         get {
            return _JamKolMojoodiNaghdNazdSandoogh;
         }
         set
         { 
            decimal oldValue = _JamKolMojoodiNaghdNazdSandoogh;
            _JamKolMojoodiNaghdNazdSandoogh = value;
            OnPropertyChanged("JamKolMojoodiNaghdNazdSandoogh", oldValue, value);
         }
      }

      #endregion

      #region Persistent property TedadKolChekHayeNazdSandoogh

      /// <summary>
      /// Starts at 0 on a new settlement. It is raised by each GetKholaseh call for cheques on
      /// linked receipts, then by SetKholasehDaryaft for cheques on direct receipts. Cheques that
      /// were paid out are never counted.
      /// </summary>
      private int _TedadKolChekHayeNazdSandoogh;
      /// <summary>
      /// تعداد کل چک های نزد صندوق
      /// </summary>
      [EntityPropertyInfo(Name = "TedadKolChekHayeNazdSandoogh")]
      public virtual int TedadKolChekHayeNazdSandoogh
      {
         get {
            return _TedadKolChekHayeNazdSandoogh;
         }
         set
         { 
            int oldValue = _TedadKolChekHayeNazdSandoogh;
            _TedadKolChekHayeNazdSandoogh = value;
            OnPropertyChanged("TedadKolChekHayeNazdSandoogh", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamKolMabaleghChekHayeNazdSandoogh

      /// <summary>
      /// Create sums MablaghChek over the four incoming summary rows: other receipts,
      /// FactorForoosh, Sefaresh and OdatKharid.
      /// </summary>
      private decimal _JamKolMabaleghChekHayeNazdSandoogh;
      /// <summary>
      /// مبلغ جمع کل چک های نزد صندوق
      /// </summary>
      [EntityPropertyInfo(Name = "JamKolMabaleghChekHayeNazdSandoogh")]
      public virtual decimal JamKolMabaleghChekHayeNazdSandoogh
      {
         get {
            return _JamKolMabaleghChekHayeNazdSandoogh;
         }
         set
         { 
            decimal oldValue = _JamKolMabaleghChekHayeNazdSandoogh;
            _JamKolMabaleghChekHayeNazdSandoogh = value;
            OnPropertyChanged("JamKolMabaleghChekHayeNazdSandoogh", oldValue, value);
         }
      }

      #endregion

      #region Persistent property PardakhtNaghdi

      private decimal _PardakhtNaghdi;
      /// <summary>
      /// مقدار پرداخت نقدی
      /// </summary>
      [EntityPropertyInfo(Name = "PardakhtNaghdi")]
      public virtual decimal PardakhtNaghdi
      {
         get {
            return _PardakhtNaghdi;
         }
         set
         { 
            decimal oldValue = _PardakhtNaghdi;
            _PardakhtNaghdi = value;
            OnPropertyChanged("PardakhtNaghdi", oldValue, value);
         }
      }

      #endregion

      #region Persistent property PardakhtAzKartKhan

      private decimal _PardakhtAzKartKhan;
      /// <summary>
      /// مقدار جمع پرداخت از کارت خان
      /// </summary>
      [EntityPropertyInfo(Name = "PardakhtAzKartKhan")]
      public virtual decimal PardakhtAzKartKhan
      {
         get {
            return _PardakhtAzKartKhan;
         }
         set
         { 
            decimal oldValue = _PardakhtAzKartKhan;
            _PardakhtAzKartKhan = value;
            OnPropertyChanged("PardakhtAzKartKhan", oldValue, value);
         }
      }

      #endregion

      #region Persistent property PardakhtChek

      private decimal _PardakhtChek;
      /// <summary>
      /// مقدار پرداخت چک
      /// </summary>
      [EntityPropertyInfo(Name = "PardakhtChek")]
      public virtual decimal PardakhtChek
      {
         get {
            return _PardakhtChek;
         }
         set
         { 
            decimal oldValue = _PardakhtChek;
            _PardakhtChek = value;
            OnPropertyChanged("PardakhtChek", oldValue, value);
         }
      }

      #endregion

      #region Persistent property FishVariziPardakhti

      /// <summary>
      /// Accumulated with += by each GetKholaseh call from the ElamiehVarizYaBardasht rows of
      /// linked receipts, so it covers all five document types.
      /// </summary>
      private decimal _FishVariziPardakhti;
      /// <summary>
      /// مبلغ فیش واریزی پرداخت
      /// </summary>
      [EntityPropertyInfo(Name = "FishVariziPardakhti")]
      public virtual decimal FishVariziPardakhti
      {
         get {
            return _FishVariziPardakhti;
         }
         set
         { 
            decimal oldValue = _FishVariziPardakhti;
            _FishVariziPardakhti = value;
            OnPropertyChanged("FishVariziPardakhti", oldValue, value);
         }
      }

      #endregion

      #region Persistent property MablaghDaryaftiAzSandooghdar

      /// <summary>
      /// Amount taken from the cashier in the hand-over. Create sets it to cash received minus cash
      /// paid while the cash balance is positive, and to 0 otherwise. CustomValidate rejects it
      /// above JamKolMojoodiNaghdNazdSandoogh, and the hand-over uses it as its cash row.
      /// </summary>
      private decimal _MablaghDaryaftiAzSandooghdar;
      /// <summary>
      /// مبلغ دریافتی از سندوقدار
      /// </summary>
      [EntityPropertyInfo(Name = "MablaghDaryaftiAzSandooghdar")]
      public virtual decimal MablaghDaryaftiAzSandooghdar
      {
         get {
            return _MablaghDaryaftiAzSandooghdar;
         }
         set
         { 
            decimal oldValue = _MablaghDaryaftiAzSandooghdar;
            _MablaghDaryaftiAzSandooghdar = value;
            OnPropertyChanged("MablaghDaryaftiAzSandooghdar", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamKolMablaghNaghdDaryafti

      /// <summary>
      /// Cash of the four incoming summary rows. Subtracting JamKolMablaghNaghdPardakhti gives
      /// exactly JamKolMojoodiNaghdNazdSandoogh.
      /// </summary>
      private decimal _JamKolMablaghNaghdDaryafti;
      /// <summary>
      /// مبلغ جمع کل مبلغ نقد دریافتی
      /// </summary>
      [EntityPropertyInfo(Name = "JamKolMablaghNaghdDaryafti")]
      public virtual decimal JamKolMablaghNaghdDaryafti
      {
         get {
            return _JamKolMablaghNaghdDaryafti;
         }
         set
         { 
            decimal oldValue = _JamKolMablaghNaghdDaryafti;
            _JamKolMablaghNaghdDaryafti = value;
            OnPropertyChanged("JamKolMablaghNaghdDaryafti", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamKolMablaghNaghdPardakhti

      /// <summary>
      /// Cash of the three outgoing summary rows: other payments, BargashtAzForoosh and
      /// FactorKharid.
      /// </summary>
      private decimal _JamKolMablaghNaghdPardakhti;
      /// <summary>
      /// مبلغ جمع پرداخت های نقدی
      /// </summary>
      [EntityPropertyInfo(Name = "JamKolMablaghNaghdPardakhti")]
      public virtual decimal JamKolMablaghNaghdPardakhti
      {
         get {
            return _JamKolMablaghNaghdPardakhti;
         }
         set
         { 
            decimal oldValue = _JamKolMablaghNaghdPardakhti;
            _JamKolMablaghNaghdPardakhti = value;
            OnPropertyChanged("JamKolMablaghNaghdPardakhti", oldValue, value);
         }
      }

      #endregion

      #region Persistent property JamKolTakhfifNaghdi

      /// <summary>
      /// Signed opposite to the cash balance: incoming rows subtract their discount and outgoing
      /// rows add theirs. The hand-over gets a discount row only when this is above 0.
      /// </summary>
      private decimal _JamKolTakhfifNaghdi;
      /// <summary>
      /// مبلغ جمع تخفیف نقدی
      /// </summary>
      [EntityPropertyInfo(Name = "JamKolTakhfifNaghdi")]
      public virtual decimal JamKolTakhfifNaghdi
      {
         get {
            return _JamKolTakhfifNaghdi;
         }
         set
         { 
            decimal oldValue = _JamKolTakhfifNaghdi;
            _JamKolTakhfifNaghdi = value;
            OnPropertyChanged("JamKolTakhfifNaghdi", oldValue, value);
         }
      }

      #endregion

      #region Persistent property ChekHa

      /// <summary>
      /// Mapped child list keyed by SanadID. ChekHa wraps it, and GetCollections hands this list
      /// out rather than the wrapper.
      /// </summary>
      private IList<ChekSanadHesabSandooghdar> _PersistentChekHa = new List<ChekSanadHesabSandooghdar>();

      /// <summary>
      /// چک ها
      /// </summary>
      [EntityPropertyInfo(Name = "ChekHa", KeyColumns = "SanadID")]
      public virtual IList<ChekSanadHesabSandooghdar> PersistentChekHa
      {
         get { return _PersistentChekHa; }
         set { _PersistentChekHa = value; }
      }

      /// <summary>
      /// چک ها
      /// </summary>
      private EList<ChekSanadHesabSandooghdar> _ChekHa;
      /// <summary>
      /// The first read wraps PersistentChekHa in an EList and subscribes ChekHaChanged once. After
      /// that the setter throws. So anything that reads ChekHa, including ChekHaAvailable, must
      /// come after AfterCreation assigns it.
      /// </summary>
      public virtual EList<ChekSanadHesabSandooghdar> ChekHa
      {
         get {
            if (_ChekHa == null)
            {
               _ChekHa = PersistentChekHa.ToEList(true);
               _ChekHa.ListChanged += new ListChangedEventHandler(ChekHaChanged);
            }

            return _ChekHa;
         }
         set
         {
            if (_ChekHa != null)
               throw new ApplicationException("This property isn't updatable after initialization");

            _ChekHa = value;
            // PersistentChekHa is replaced by what OfType returns for the new list, so the mapped
            // collection follows the assigned EList.
            PersistentChekHa = _ChekHa.OfType<ChekSanadHesabSandooghdar>();
            _ChekHa.ListChanged += new ListChangedEventHandler(ChekHaChanged);
            this.OnCollectionChanged("ChekHa", ChekHa);
         }
      }

      /// <summary>
      /// Every list change is reported as a ChekHa collection change. Added items also get their
      /// Sanad reference pointed at this settlement and then AfterCreation run, so items added
      /// straight to PersistentChekHa get neither step.
      /// </summary>
      void ChekHaChanged(object sender, ListChangedEventArgs args)
      {
         this.OnCollectionChanged("ChekHa", ChekHa);
         if (args.ListChangedType == ListChangedType.ItemAdded)
         {
            this.UpdateCollectionReferenceToParent(ChekHa, args.NewIndex, "Sanad");
            // This runs after the add, so AfterCreation sees an item whose object-initializer
            // values, such as Chek and Daryafti in Create, are already set.
            ChekHa[args.NewIndex].AfterCreation();
         }
      }

      #endregion

      #region Persistent property Kholase

      /// <summary>
      /// Mapped summary rows keyed by SanadID. JamKholaseh, CustomValidate and Create's totals all
      /// read them through Kholase.
      /// </summary>
      private IList<KholasehHesabSandooghdar> _PersistentKholase = new List<KholasehHesabSandooghdar>();

      /// <summary>
      /// مقدار مجموعه و جمع بندی هر نوع سند مربوط به هر صندوقدار
      /// </summary>
      [EntityPropertyInfo(Name = "Kholase", KeyColumns = "SanadID")]
      public virtual IList<KholasehHesabSandooghdar> PersistentKholase
      {
         get { return _PersistentKholase; }
         set { _PersistentKholase = value; }
      }

      /// <summary>
      /// مقدار مجموعه و جمع بندی هر نوع سند مربوط به هر صندوقدار
      /// </summary>
      private EList<KholasehHesabSandooghdar> _Kholase;
      /// <summary>
      /// Works like ChekHa: it is built lazily on first read and its setter is allowed only before
      /// that. Create can assign a fresh list only because nothing reads Kholase between
      /// construction and that assignment.
      /// </summary>
      public virtual EList<KholasehHesabSandooghdar> Kholase
      {
         get {
            if (_Kholase == null)
            {
               _Kholase = PersistentKholase.ToEList(true);
               _Kholase.ListChanged += new ListChangedEventHandler(KholaseChanged);
            }

            return _Kholase;
         }
         set
         {
            if (_Kholase != null)
               throw new ApplicationException("This property isn't updatable after initialization");

            _Kholase = value;
            PersistentKholase = _Kholase.OfType<KholasehHesabSandooghdar>();
            _Kholase.ListChanged += new ListChangedEventHandler(KholaseChanged);
            this.OnCollectionChanged("Kholase", Kholase);
         }
      }

      /// <summary>
      /// Added summary rows get their Sanad reference set and AfterCreation run after the object
      /// initializer in GetKholaseh or SetKholaseh has filled them.
      /// </summary>
      void KholaseChanged(object sender, ListChangedEventArgs args)
      {
         this.OnCollectionChanged("Kholase", Kholase);
         if (args.ListChangedType == ListChangedType.ItemAdded)
         {
            this.UpdateCollectionReferenceToParent(Kholase, args.NewIndex, "Sanad");
            Kholase[args.NewIndex].AfterCreation();
         }
      }

      #endregion

      #region Persistent property Radifha

      /// <summary>
      /// Hides the base Radifha with a typed view cast from the base rows on first read. The
      /// setter, allowed only before that, writes the rows back to base.Radifha as RadifSanad.
      /// </summary>
      private EList<RadifSanadHesabSandooghdar> _Radifha;
      public virtual new EList<RadifSanadHesabSandooghdar> Radifha
      {
         get {
            if (_Radifha == null)
               _Radifha = base.Radifha.Cast<RadifSanadHesabSandooghdar>(fromPersistentItems: true);

            return _Radifha;
         }
         set
         {
            if (_Radifha != null)
               throw new ApplicationException("This property isn't updatable after initialization");

            _Radifha = value;
            base.Radifha = _Radifha.OfType<RadifSanad>();
            this.OnCollectionChanged("Radifha", Radifha);
         }
      }

      #endregion

      #endregion

      #region Reference properties

      #region SBSM
      /// <summary>
      /// Carries no EntityPropertyInfo attribute. It is set by CreateSanadSandooghBeSandooghMarkazi
      /// during AfterConfirm, so a settlement loaded later has it unset. Both delete methods query
      /// for the Pardakht instead of using this property.
      /// </summary>
      public virtual Pardakht SandooghBeSandooghMarkazi
      { 
         get;
         set;
      }

      #endregion

      #endregion

      #region Availability

      /// <summary>
      /// Each Available flag tests its value against the default: null for references and strings,
      /// zero for numbers, and an empty list for collections. A negative amount therefore counts as
      /// available.
      /// </summary>
      public virtual bool TarikhAkharinTasviehAvailable
      {
         get { return TarikhAkharinTasvieh != null; }
      }

      public virtual bool SandooghdarForooshgahAvailable
      {
         get { return SandooghdarForooshgah != null; }
      }

      public virtual bool NamSandooghdarAvailable
      {
         get { return NamSandooghdar != null; }
      }

      public virtual bool MablaghDaryaftPardakhtAvailable
      {
         get { return MablaghDaryaftPardakht != decimal.Zero; }
      }

      public virtual bool JamMabaleghSharjShodehBehSandooghAvailable
      {
         get { return JamMabaleghSharjShodehBehSandoogh != decimal.Zero; }
      }

      public virtual bool JamDaryaftHayeNaghdiAzFactorHaAvailable
      {
         get { return JamDaryaftHayeNaghdiAzFactorHa != decimal.Zero; }
      }

      public virtual bool JamKolMojoodiNaghdNazdSandooghAvailable
      {
         get { return JamKolMojoodiNaghdNazdSandoogh != decimal.Zero; }
      }

      public virtual bool TedadKolChekHayeNazdSandooghAvailable
      {
         get { return TedadKolChekHayeNazdSandoogh != 0; }
      }

      public virtual bool JamKolMabaleghChekHayeNazdSandooghAvailable
      {
         get { return JamKolMabaleghChekHayeNazdSandoogh != decimal.Zero; }
      }

      public virtual bool PardakhtNaghdiAvailable
      {
         get { return PardakhtNaghdi != decimal.Zero; }
      }

      public virtual bool PardakhtAzKartKhanAvailable
      {
         get { return PardakhtAzKartKhan != decimal.Zero; }
      }

      public virtual bool PardakhtChekAvailable
      {
         get { return PardakhtChek != decimal.Zero; }
      }

      public virtual bool FishVariziPardakhtiAvailable
      {
         get { return FishVariziPardakhti != decimal.Zero; }
      }

      public virtual bool MablaghDaryaftiAzSandooghdarAvailable
      {
         get { return MablaghDaryaftiAzSandooghdar != decimal.Zero; }
      }

      public virtual bool JamKolMablaghNaghdDaryaftiAvailable
      {
         get { return JamKolMablaghNaghdDaryafti != decimal.Zero; }
      }

      public virtual bool JamKolMablaghNaghdPardakhtiAvailable
      {
         get { return JamKolMablaghNaghdPardakhti != decimal.Zero; }
      }

      public virtual bool JamKolTakhfifNaghdiAvailable
      {
         get { return JamKolTakhfifNaghdi != decimal.Zero; }
      }

      /// <summary>
      /// Reading ChekHa here builds the wrapper, so after any call to this flag the ChekHa setter
      /// throws.
      /// </summary>
      public virtual bool ChekHaAvailable
      {
         get { return ChekHa.Count > 0; }
      }

      public virtual bool KholaseAvailable
      {
         get { return Kholase.Count > 0; }
      }

      #endregion

      #region CheckEditable

      #endregion

      #region Without Persistence

      /// <summary>
      /// Static, so every instance in the process shares these values. Each Create call overwrites
      /// them. AfterConfirm falls back to idSanadha when an instance has no list of its own.
      /// </summary>
      public static decimal JamKolDaryaftiKartKhan { get; set; }
      public static decimal JamKolElamiehVarizYaBardasht { get; set; }
      public static EList<int> idSanadha { get; set; }

      /// <summary>
      /// Per-instance ID list, set only by Create and not mapped, so a settlement loaded from store
      /// starts with null here.
      /// </summary>
      private EList<int> _idSanadha;

      #endregion

      #region Default constructor

      /// <summary>
      /// The assignment goes through the property setter, so a change event fires during
      /// construction.
      /// </summary>
      public SanadHesabSandooghdar()
      {
         if (EntityObject.DefaultDate != null)
         {
            TarikhAkharinTasvieh = EntityObject.DefaultDate;
         }
      }

      #endregion

      /// <summary>
      /// The required cashier reference is checked before base validation runs.
      /// </summary>
      public override void Validate()
      {
         this.Validate_Entity("SandooghdarForooshgah", SandooghdarForooshgah);
         base.Validate();
      }

      /// <summary>
      /// Base rules run first, then two checks that set or clear errors on
      /// MablaghDaryaftiAzSandooghdar and Tarikh.
      /// </summary>
      public override void CustomValidate()
      {
         base.CustomValidate();

         // Create sets the withdrawal to 0 when the balance is not positive. Without this
         // exclusion, 0 against a balance of -500 would fail. Example: a balance of 1000 with a
         // withdrawal of 1200 sets the error, 800 clears it, and 0 with -500 leaves the error as
         // it was.
         if (!(MablaghDaryaftiAzSandooghdar == 0 && JamKolMojoodiNaghdNazdSandoogh < 0))
         {
            if (MablaghDaryaftiAzSandooghdar > JamKolMojoodiNaghdNazdSandoogh)
               SetPropertyError("MablaghDaryaftiAzSandooghdar", "مبلغ تسویه نمی تواند از جمع کل موجودی نقد نزد صندوق بیشتر باشد");
            else
               SetPropertyError("MablaghDaryaftiAzSandooghdar", null);
         }

         // A settlement with every total at zero is rejected on Tarikh, so a date range with no
         // open documents cannot be saved. The card and deposit totals come from this
         // settlement's own summary rows.
         if (JamKholaseh(kholase => kholase.MablaghKart) == 0 && JamKholaseh(kholase => kholase.MablaghVariz) == 0 && JamKolMabaleghChekHayeNazdSandoogh == 0 &&
             JamKolMablaghNaghdDaryafti == 0 && JamKolMablaghNaghdPardakhti == 0 && JamKolMojoodiNaghdNazdSandoogh == 0 && JamKolTakhfifNaghdi == 0)
            SetPropertyError("Tarikh", "در این بازه تاریخی سندی برای تسویه وجود ندارد");
         else
            SetPropertyError("Tarikh", null);
      }

      /// <summary>
      /// Returns the two mapped child lists, not their EList views. Radifha is not among them.
      /// </summary>
      public override List<IEnumerable> GetCollections()
      {
         return new List<IEnumerable> {PersistentChekHa, PersistentKholase};
      }

      /// <summary>
      /// A new static method that hides the base one and names two collection paths for the
      /// FetchPath attribute. PersistentChekHa is not listed.
      /// </summary>
      [FetchPath]
      new public static List<string> GetFetchPath()
      {
         return new List<string> { "PersistentKholase", "PersistentRadifha" };    
      }

      /// <summary>
      /// Must run before anything reads ChekHa, because the assignment below goes through a setter
      /// that throws once ChekHa exists. Create calls it right after constructing.
      /// </summary>
      public override void AfterCreation()
      {
         base.AfterCreation();
         NoeSanad = Forooshgah.NoeSanad.SanadHesabSandooghdar;
         this.ChekHa = new Commons.Reactive.EList<ChekSanadHesabSandooghdar>();
      }


      /// <summary>
      /// Order matters: the hand-over is built from the current totals and confirmed, then the
      /// collected documents are linked, and base confirmation runs last.
      /// </summary>
      public override void AfterConfirm()
      {
         
         // The hand-over payment is built from the card and deposit totals of this settlement's own
         // summary rows.
         CreateSanadSandooghBeSandooghMarkazi(SandooghdarForooshgah, this, JamKholaseh(kholase => kholase.MablaghKart), JamKholaseh(kholase => kholase.MablaghVariz));
         if(SandooghBeSandooghMarkazi != null) SandooghBeSandooghMarkazi.Confirm();

         using (SessionHandler session = new SessionHandler())
         {
            // The IDs come from the list Create filled for this settlement, or else the static
            // idSanadha list; a stored settlement confirmed after a restart builds them again from
            // its cashier's documents since the last settlement up to its date. An empty list gives
            // an empty string, and the update is then skipped.
            string idSanads = String.Join(",", (_idSanadha ?? idSanadha ?? Create(SandooghdarForooshgah, TarikhAkharinTasvieh ?? DateTime.MinValue, Tarikh.Value,
               out _, out _, out _, out _, out _, out _, out _)._idSanadha).ToList());
            // One statement stamps every collected document with this settlement's ID. That stamp
            // is what the SanadHesabSandooghdarID == null filters in Create, GetKholaseh and the
            // SetKholaseh methods use to leave those documents out of later settlements.
            if(idSanads != "")
            session.Session.Execute("UPDATE Sanad Set SanadHesabSandooghdarID = " + this.ID + " Where ID in(" + idSanads + ")");
         }
         
         // Base confirmation runs only after the hand-over exists and the links are written.
         base.AfterConfirm();
         
      }

      /// <summary>
      /// A total of the summary rows: what came in (other receipts, sales, orders, purchase
      /// returns) less what went out (other payments, sales returns, purchases).
      /// </summary>
      private decimal JamKholaseh(Func<KholasehHesabSandooghdar, decimal> mablagh)
      {
         // Example with MablaghKart values of 300 on FactorForoosh, 200 on other receipts and 100
         // on FactorKharid: 300 + 200 - 100 = 400. Rows with any other title are ignored, and an
         // empty Kholase gives 0.
         return Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر دریافت ها" || kholaseh.OnvanNoeSanad == "فاکتور فروش" || kholaseh.OnvanNoeSanad == "سفارش" || kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(mablagh) -
                Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر پرداخت ها" || kholaseh.OnvanNoeSanad == "برگشت از فروش" || kholaseh.OnvanNoeSanad == "فاکتور خرید").Sum(mablagh);
      }


      /// <summary>
      /// The running number comes from the SanadStates counter kept for this document type.
      /// </summary>
      public override int GetAkharinShomareh(SanadStates sanadStates)
      {
         return sanadStates.AkharinShomarehSanadHesabSandooghdar;
      }

      /// <summary>
      /// Writes the same counter GetAkharinShomareh reads, so numbering for these settlements is
      /// independent of other document types.
      /// </summary>
      public override void SetAkharinShomareh(SanadStates sanadStates, int value)
      {
         sanadStates.AkharinShomarehSanadHesabSandooghdar = value;
      } 
      
      /// <summary>
      /// The body is empty. Any effect rests on how the framework handles the ReplaceSave and
      /// PreAction settings of the Command attribute.
      /// </summary>
      [Command(CommandContext.ModuleRecords, ReplaceSave = true, PreAction = CommandPreAction.Confirm)]
      public virtual void Close()
      {
      }

      /// <summary>
      /// Builds an unsaved settlement for one cashier and range. The seven out lists return the
      /// documents each step used. Step order matters: the five GetKholaseh calls, then the two
      /// SetKholaseh calls, then the totals, because every total is read from the Kholase rows
      /// those calls append.
      /// </summary>
      public static SanadHesabSandooghdar Create(Karmand selectedSandooghdar, DateTime azTarikh, DateTime taTarikh, 
                                                            out Commons.Reactive.EList<Sanad> factorForooshHa, out Commons.Reactive.EList<Sanad> sefareshHa, out Commons.Reactive.EList<Sanad> factorKharidHa, 
                                                            out Commons.Reactive.EList<Sanad> odatKharidHa, out Commons.Reactive.EList<Sanad> bargashtAzForooshHa,
                                                            out Commons.Reactive.EList<SanadDaryaftPardakht> daryaftHa,
                                                             out Commons.Reactive.EList<SanadDaryaftPardakht> pardakhtHa)
      {
         SanadHesabSandooghdar returnValue = new SanadHesabSandooghdar();
         // Runs AfterCreation before anything touches ChekHa, because the helpers below add
         // cheques to it.
         returnValue.AfterCreation();
         
         returnValue.SandooghdarForooshgah = selectedSandooghdar;
         // For any day other than today, Tarikh moves to the end of taTarikh's day. Example: a
         // past day at 10:00 becomes that day at 23:59:59. For today, Tarikh keeps the value it
         // got at creation.
         if (taTarikh.Date != MercuryContext.CurrentDate.Value.Date)
         {
            TimeSpan ts = new TimeSpan(23, 59, 59);
            returnValue.Tarikh = taTarikh.Date.Add(ts);
         }

         List<Sanad> asnad;
         using (SessionHandler session = new SessionHandler())
         {
            // The upper bound is taTarikh plus one day, inclusive. With taTarikh at midnight,
            // documents up to midnight of the following day qualify. Only New or Modified,
            // unlinked, non-settlement documents of this cashier are kept.
            asnad = session.Session.Query<Sanad>().Where(sanad => sanad.State == EntityState.New || sanad.State == EntityState.Modified)
                        .Where(sanad => sanad.SanadHesabSandooghdarID == null)
                        .Where(sanad => sanad.NoeSanad != Forooshgah.NoeSanad.SanadHesabSandooghdar)
                        .Where(sanad => sanad.Tarikh >= azTarikh && sanad.Tarikh <= taTarikh.AddDays(1))
                        .Where(sanad => sanad.SandooghdarID ==selectedSandooghdar.ID)
                        .ToList();

            // The last settlement is found by cashier full name, so two cashiers sharing a full
            // name share this date. When there is none, TarikhAkharinTasvieh keeps the
            // constructor default.
            var tarikhAkharinTasvieh = session.Session.Query<SanadHesabSandooghdar>().Where(hesabSandooghdar => hesabSandooghdar.NamSandooghdar == selectedSandooghdar.Nam + " " + selectedSandooghdar.NamKhanevadegi).Max(sandooghdar => sandooghdar.Tarikh);
            
            if (tarikhAkharinTasvieh.HasValue)
               returnValue.TarikhAkharinTasvieh = tarikhAkharinTasvieh.Value;
            // Allowed only because Kholase has not been read yet; assigning it after a read would
            // throw.
            returnValue.Kholase = new EList<KholasehHesabSandooghdar>();
            
            factorForooshHa = new EList<Sanad>();
            sefareshHa = new EList<Sanad>();
            factorKharidHa = new EList<Sanad>();
            odatKharidHa = new EList<Sanad>();
            bargashtAzForooshHa = new EList<Sanad>();
            daryaftHa = new EList<SanadDaryaftPardakht>();
            pardakhtHa = new EList<SanadDaryaftPardakht>();

            // Each GetKholaseh call filters asnad by its type, appends one summary row, and may
            // add cheques and raise the cheque counter and deposit total on returnValue.
            returnValue = GetKholaseh<FactorForoosh>(returnValue, asnad, selectedSandooghdar, "فاکتور فروش", Forooshgah.NoeSanad.FactorForoosh, azTarikh, taTarikh,
               out factorForooshHa);
            returnValue = GetKholaseh<Sefaresh>(returnValue, asnad, selectedSandooghdar, "سفارش", Forooshgah.NoeSanad.Sefaresh, azTarikh, taTarikh,
               out sefareshHa);
            returnValue = GetKholaseh<FactorKharid>(returnValue, asnad, selectedSandooghdar, "فاکتور خرید", Forooshgah.NoeSanad.FactorKharid, azTarikh, taTarikh,
               out factorKharidHa);
            returnValue = GetKholaseh<OdatKharid>(returnValue, asnad, selectedSandooghdar, "مرجوعی خرید", Forooshgah.NoeSanad.OdatKharid, azTarikh, taTarikh,
               out odatKharidHa);
            returnValue = GetKholaseh<BargashtAzForoosh>(returnValue, asnad, selectedSandooghdar, "برگشت از فروش", Forooshgah.NoeSanad.BargashtAzForoosh, azTarikh, taTarikh,
               out bargashtAzForooshHa);

            // Unlike the calls above, these two query ForooshgahContext themselves rather than
            // using asnad, and each adds one summary row.
            returnValue = SetKholasehDaryaft(returnValue, selectedSandooghdar, azTarikh, taTarikh, out daryaftHa);
            returnValue = SetKholasehPardakht(returnValue, selectedSandooghdar, azTarikh, taTarikh, out pardakhtHa);

            // Same name format that the previous-settlement lookup compares against.
            returnValue.NamSandooghdar = selectedSandooghdar.Nam + " " + selectedSandooghdar.NamKhanevadegi;
            returnValue.JamDaryaftHayeNaghdiAzFactorHa = returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش" || kholaseh.OnvanNoeSanad == "سفارش" || kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(kholase => kholase.MablaghNaghd);
            returnValue.JamKolMabaleghChekHayeNazdSandoogh = returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر دریافت ها" ).Sum(kholase => kholase.MablaghChek) +
                                                returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش").Sum(kholaseh => kholaseh.MablaghChek) +
                                                returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سفارش").Sum(kholaseh => kholaseh.MablaghChek) +
                                                returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(kholaseh => kholaseh.MablaghChek);
            // Example with cash of 1000 on other receipts, 300 on other payments, 2000 on
            // FactorForoosh, 500 on Sefaresh, 200 on BargashtAzForoosh, 700 on FactorKharid and
            // 100 on OdatKharid: 1000 - 300 + 2000 + 500 - 200 - 700 + 100 = 2400. The rows hold
            // nonnegative values, so the sign comes only from here.
            returnValue.JamKolMojoodiNaghdNazdSandoogh = returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر دریافت ها").Sum(kholase => kholase.MablaghNaghd) -
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر پرداخت ها").Sum(kholase => kholase.MablaghNaghd) +
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش").Sum(kholase => kholase.MablaghNaghd) +
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سفارش").Sum(kholase => kholase.MablaghNaghd) -
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "برگشت از فروش").Sum(kholase => kholase.MablaghNaghd) -
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور خرید").Sum(kholase => kholase.MablaghNaghd) +
                                                               returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(kholase => kholase.MablaghNaghd);
            // Example with discounts of 50 on other receipts, 30 on FactorForoosh and 20 on
            // FactorKharid: -50 - 30 + 20 = -60. A result of 0 or below gives no discount row in
            // the hand-over.
            returnValue.JamKolTakhfifNaghdi = -returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر دریافت ها").Sum(kholase => kholase.MablaghTakhfifNaghdi) +
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر پرداخت ها").Sum(kholase => kholase.MablaghTakhfifNaghdi) -
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش").Sum(kholase => kholase.MablaghTakhfifNaghdi) -
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سفارش").Sum(kholase => kholase.MablaghTakhfifNaghdi) +
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "برگشت از فروش").Sum(kholase => kholase.MablaghTakhfifNaghdi) +
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور خرید").Sum(kholase => kholase.MablaghTakhfifNaghdi) -
                                              returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(kholase => kholase.MablaghTakhfifNaghdi);

            // Overwrites the shared static totals. AfterConfirm computes the same two values again
            // from this settlement's own rows rather than reading these.
            JamKolDaryaftiKartKhan = returnValue.JamKholaseh(kholase => kholase.MablaghKart);
            JamKolElamiehVarizYaBardasht = returnValue.JamKholaseh(kholase => kholase.MablaghVariz);

            returnValue.JamKolMablaghNaghdDaryafti = returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر دریافت ها").Sum(kholase => kholase.MablaghNaghd) +
                                                     returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش").Sum(kholase => kholase.MablaghNaghd) +
                                                     returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سفارش").Sum(kholase => kholase.MablaghNaghd) +
                                                     returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "مرجوعی خرید").Sum(kholase => kholase.MablaghNaghd);

            returnValue.JamKolMablaghNaghdPardakhti = returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "سایر پرداخت ها").Sum(kholase => kholase.MablaghNaghd) +
                                                      returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "برگشت از فروش").Sum(kholase => kholase.MablaghNaghd) +
                                                      returnValue.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور خرید").Sum(kholase => kholase.MablaghNaghd);

            // Received minus paid equals JamKolMojoodiNaghdNazdSandoogh term for term, so the
            // withdrawal equals the balance when it is positive. Example: a balance of 2400 gives
            // 2400, and -150 gives 0.
            if (returnValue.JamKolMojoodiNaghdNazdSandoogh > 0)
               returnValue.MablaghDaryaftiAzSandooghdar = returnValue.JamKolMablaghNaghdDaryafti - returnValue.JamKolMablaghNaghdPardakhti;
            else
               returnValue.MablaghDaryaftiAzSandooghdar = 0;

            // Each matching row's linked document is read as a Pardakht and its Majmoo added to
            // the total.
            var radifSharjha = returnValue.Radifha.Where(radif => radif.Type == "شارژ صندوق");
            returnValue.JamMabaleghSharjShodehBehSandoogh = radifSharjha.Sum(radif => ((Pardakht)radif.SanadMortabet).Majmoo);
            
            // Picks the documents AfterConfirm will link: unclosed ones whose exact runtime type
            // is one of the eight listed. Subclasses of those types are excluded by the exact
            // GetType comparison.
            var asnadTasvieh = asnad.Where(sanad => sanad.CloseDateString == null)
                                    .Where(sanad => sanad.GetType() == typeof(FactorForoosh) || 
                                                    sanad.GetType() == typeof(Sefaresh) ||
                                                    sanad.GetType() == typeof(BargashtAzForoosh) || 
                                                    sanad.GetType() ==  typeof(FactorKharid) || 
                                                    sanad.GetType() == typeof(OdatKharid) || 
                                                    sanad.GetType() == typeof(Daryaft) || 
                                                    sanad.GetType() == typeof(Pardakht) ||
                                                    sanad.GetType() == typeof(SanadTasvieh));

            // The same EList object is stored in the static property and in this instance's field.
            // A later Create replaces the static list, but this settlement keeps its own.
            idSanadha = new EList<int>();
            asnadTasvieh.ToList().ForEach(sanad => idSanadha.Add(sanad.ID));
            returnValue._idSanadha = idSanadha;
         }

         return returnValue;
      }

      /// <summary>
      /// Builds the hand-over Pardakht from the settlement's totals and rows, attaching it but not
      /// saving or confirming it. AfterConfirm confirms it right after this call.
      /// </summary>
      private static void CreateSanadSandooghBeSandooghMarkazi(Karmand selectedSandooghdar, SanadHesabSandooghdar sanadHesabSandooghdar, decimal JamKolDaryaftiKartKhan, decimal JamKolElamiehVarizYaBardasht)
      {
         Pardakht sandooghBeSandooghMarkazi = new Pardakht();
         sandooghBeSandooghMarkazi.AfterCreation();
         sandooghBeSandooghMarkazi.NoeSanad = Forooshgah.NoeSanad.SandooghBeSandooghMarkazi;
         sandooghBeSandooghMarkazi.TarafAval = selectedSandooghdar;
         // Uses the TarafHesab whose ID is 3. First throws if none exists.
         sandooghBeSandooghMarkazi.TarafMoghabel = ForooshgahContext.TarafHesab.First(tarafHesab => tarafHesab.ID == 3);
         sandooghBeSandooghMarkazi.SanadHesabSandooghdar = sanadHesabSandooghdar;

         // The cash row is added only while the balance is positive, and it carries the withdrawal
         // rather than the balance.
         if (sanadHesabSandooghdar.JamKolMojoodiNaghdNazdSandoogh > 0)
         {
            sandooghBeSandooghMarkazi.Radifha.Add(new RadifSanadDaryaftPardakht()
            {
               Mablagh = sanadHesabSandooghdar.MablaghDaryaftiAzSandooghdar,
               NoeVajh = NoeVajh.Naghdi
            });
         }

         if (sanadHesabSandooghdar.JamKolTakhfifNaghdi > 0)
         {
            sandooghBeSandooghMarkazi.Radifha.Add(new RadifSanadDaryaftPardakht()
            {
               Mablagh = sanadHesabSandooghdar.JamKolTakhfifNaghdi,
               NoeVajh = NoeVajh.TakhfifNaghdi
            });
         }

         // Takes every ChekHa entry whose cheque is still NazdSandoogh, including entries recorded
         // as paid out.
         var listChekhayeNazdSandoogh = ChekhayeNazdSandoogh(sanadHesabSandooghdar.Radifha, sanadHesabSandooghdar);

         listChekhayeNazdSandoogh.ForEach(chek =>
         {
            // Received cheques that have not been spent or returned move to the hand-over's
            // counterparty.
            if (chek.IsDaryafti == true && chek.AkharinVazeyatChek != VazeyatChek.KharjShodeh && chek.AkharinVazeyatChek != VazeyatChek.MostaradShodeh)
               chek.MahalChek = sandooghBeSandooghMarkazi.TarafMoghabel;
            else
               chek.MahalChek = chek.MahalChek;

            // One cheque row is added for every listed cheque, whichever branch ran above.
            sandooghBeSandooghMarkazi.Radifha.Add(new DaryaftPardakhtChek()
            {
               NoeVajh = NoeVajh.Chek,
               Mablagh = chek.Mablagh,
               Chek = chek,
               ShomarehMadrak = chek.ShomarehMadrak
            });
         });

         // When the card total is positive, the rows copy each individual card receipt found on
         // the linked receipts, not the net total.
         if (JamKolDaryaftiKartKhan > 0)
         {
            var listKartKhan = DaryafthayeKartKhan(sanadHesabSandooghdar.Radifha);
            listKartKhan.ForEach(daryaftiKartKhan =>
            {
               sandooghBeSandooghMarkazi.Radifha.Add(new DaryaftiKartKhan()
               {
                  ShomarehMadrak = daryaftiKartKhan.ShomarehMadrak,
                  Mablagh = daryaftiKartKhan.Mablagh,
                  NoeVajh = NoeVajh.DaryaftiKartKhan,
                  KartKhan = daryaftiKartKhan.KartKhan
               });
            });
         }

         // Deposits go in as one row holding the net total of the summary rows.
         if (JamKolElamiehVarizYaBardasht > 0)
         {
            sandooghBeSandooghMarkazi.Radifha.Add(new RadifSanadDaryaftPardakht()
            {
               Mablagh = JamKolElamiehVarizYaBardasht,
               NoeVajh = NoeVajh.ElamiehVarizYaBardasht,
            });
         }

         // Attached here so AfterConfirm can confirm it through SandooghBeSandooghMarkazi.
         sanadHesabSandooghdar.SandooghBeSandooghMarkazi = sandooghBeSandooghMarkazi;
      }

      /// <summary>
      /// Builds one summary row for document type T. Counts and invoice totals come from the
      /// matching documents, and the money columns come from the receipts and payments of the
      /// settlements tied to that type. As side effects it adds cheques to ChekHa and raises the
      /// cheque counter and the deposit total.
      /// </summary>
      private static SanadHesabSandooghdar GetKholaseh<T>(SanadHesabSandooghdar sanadHesabSandooghdar, List<Sanad> sanads,  Karmand sandooghdar, string onvanNoeSanad, NoeSanad noeSanad, 
                                     DateTime azTarikh, DateTime taTarikh, out Commons.Reactive.EList<Sanad> filterdSanad) where T: SanadKala
      {
         // Exact type match, so subclasses of T are not counted. The cashier is compared through
         // the Sandooghdar reference, not an ID column.
         var asnad = sanads
            .Where(sanad => sanad.GetType() == typeof(T))
            .Where(sanad => sanad.State == EntityState.New || sanad.State == EntityState.Modified || sanad.State == EntityState.Unchanged)
            .Where(sanad => sanad.Sandooghdar.ID == sandooghdar.ID)
            .ToEList();

         filterdSanad = asnad;

         // A settlement qualifies when it was not generated, belongs to this cashier, and has a
         // row whose Factor.Type equals T's class name.
         var tasviehSandooghdar = ForooshgahContext.SanadTasviehForTasviehSandooghdar(azTarikh, taTarikh)
            .Where(tasvieh => tasvieh.Generated == false)
            .Where(tasvieh => tasvieh.Radifha.Any(radif => radif.Factor.Type == typeof (T).Name))
            .Where(tasvieh => tasvieh.Sandooghdar.ID == sandooghdar.ID);
            
         // Only settlements in the New state (Unchanged once loaded) are used; a settlement that has
         // been modified is left out of this summary.
         var newTasviehList = tasviehSandooghdar.Where(tasvieh => tasvieh.State == EntityState.New || tasvieh.State == EntityState.Unchanged).Where(tasvieh => tasvieh.SanadHesabSandooghdarID == null).ToList();

         // Only receipts of kind Daryaft and payments of kind Pardakht feed the row, the cheques
         // and the deposit total.
         var daryaftHayeTasviehedSandooghdar = newTasviehList.Where(tasvieh => tasvieh.SanadDaryaft != null && tasvieh.SanadDaryaft.NoeSanad == Forooshgah.NoeSanad.Daryaft).Select(tasvieh => tasvieh.SanadDaryaft).ToList();
         var pardakhtHayeTasviehedSandooghdar = newTasviehList.Where(tasvieh => tasvieh.SanadPardakht != null && tasvieh.SanadPardakht.NoeSanad == Forooshgah.NoeSanad.Pardakht).Select(tasvieh => tasvieh.SanadPardakht).ToList();

         List<DaryaftPardakhtChek> listDaryaftPardakhtChek = new List<DaryaftPardakhtChek>();
         List<ElamiehVarizYaBardasht> listDaryafthayeElamieh = new List<ElamiehVarizYaBardasht>();

         daryaftHayeTasviehedSandooghdar.ForEach(daryaft => daryaft.Radifha.ToList().ForEach(radif =>
         {
            if (radif.GetType() == typeof (DaryaftPardakhtChek)) listDaryaftPardakhtChek.Add((DaryaftPardakhtChek) radif);
            if (radif.GetType() == typeof (ElamiehVarizYaBardasht)) listDaryafthayeElamieh.Add((ElamiehVarizYaBardasht)radif);
         }));

         // Cheques on payments are recorded as not received and do not raise
         // TedadKolChekHayeNazdSandoogh.
         pardakhtHayeTasviehedSandooghdar.ForEach(pardakht => pardakht.Radifha.ToList().ForEach(radif =>
         {
            if (radif.GetType() == typeof (DaryaftPardakhtChek)) sanadHesabSandooghdar.ChekHa.Add(new ChekSanadHesabSandooghdar() {Chek = ((DaryaftPardakhtChek) radif).Chek, Daryafti = false});
         })); 

         // The counter grows by the number of received cheque rows, and one ChekHa entry with
         // Daryafti true is added for each.
         sanadHesabSandooghdar.TedadKolChekHayeNazdSandoogh += listDaryaftPardakhtChek.Count;
         listDaryaftPardakhtChek.ForEach(daryaftPardakhtChek => sanadHesabSandooghdar.ChekHa.Add(new ChekSanadHesabSandooghdar() { Chek = daryaftPardakhtChek.Chek, Daryafti = true}));
         
         // Uses += because all five type calls add to the same deposit total.
         sanadHesabSandooghdar.FishVariziPardakhti += listDaryafthayeElamieh.Sum(elamieh => elamieh.Mablagh);

         // Each money column is the absolute difference of receipts and payments. Example: receipt
         // cash 500 and payment cash 800 give MablaghNaghd 300. The sign is dropped, and direction
         // is restored only by the row's title in Create and JamKholaseh.
         var returnValue = new KholasehHesabSandooghdar()
         {
            Sanad = sanadHesabSandooghdar,
            NoeSanad = noeSanad,
            OnvanNoeSanad = onvanNoeSanad,
            Tedad = asnad.Count,
            SarJam = asnad.Sum(factor => ((SanadKala) (T) factor).SarJam),
            MablaghTasvieh = asnad.Sum(factor => ((SanadKala) (T) factor).MablaghTasvieh),
            Mandeh = asnad.Sum(factor => ((SanadKala) (T) factor).Mandeh),
            MablaghNaghd = Math.Abs(daryaftHayeTasviehedSandooghdar.Sum(daryaft => daryaft.MablaghNaghd) -
                                    pardakhtHayeTasviehedSandooghdar.Sum(pardakht => pardakht.MablaghNaghd)),
            MablaghChek = Math.Abs(daryaftHayeTasviehedSandooghdar.Sum(sanad => sanad.MablaghChek) -
                                   pardakhtHayeTasviehedSandooghdar.Sum(pardakht => pardakht.MablaghChek)),
            MablaghVariz = Math.Abs(daryaftHayeTasviehedSandooghdar.Sum(sanad => sanad.MablaghVariz) -
                                    pardakhtHayeTasviehedSandooghdar.Sum(pardakht => pardakht.MablaghVariz)),
            MablaghKart = Math.Abs(daryaftHayeTasviehedSandooghdar.Sum(sanad => sanad.MablaghKart) -
                                   pardakhtHayeTasviehedSandooghdar.Sum(pardakht => pardakht.MablaghKart)),
            MablaghTakhfifNaghdi = Math.Abs(
               daryaftHayeTasviehedSandooghdar.Sum(daryaft => daryaft.MablaghTakhfifNaghdi) -
               pardakhtHayeTasviehedSandooghdar.Sum(pardakht => pardakht.MablaghTakhfifNaghdi))
         };

         // Appending through Kholase runs KholaseChanged, which sets the row's Sanad and calls
         // AfterCreation.
         sanadHesabSandooghdar.Kholase.Add(returnValue);

         return sanadHesabSandooghdar;
      }

      /// <summary>
      /// Builds the other-payments row and records cheques paid out. Every SanadDaryaftPardakht is
      /// loaded into memory first, and the filters then run in memory.
      /// </summary>
      private static SanadHesabSandooghdar SetKholasehPardakht(SanadHesabSandooghdar sanadHesabSandooghdar, Karmand sandooghdar, DateTime azTarikh, DateTime taTarikh, out Commons.Reactive.EList<SanadDaryaftPardakht> pardakhtHa)
      {
         // Keeps open, unlinked payments of the four payment kinds made by this cashier as first
         // party, within the same inclusive range as Create.
         var pardakhtha = ForooshgahContext.SanadDaryaftPardakht.ToList().Where(pardakht => pardakht.CloseDateString == null)
            .Where(pardakht => pardakht.NoeSanad == Forooshgah.NoeSanad.PardakhtBeTaminKonandeh ||
                               pardakht.NoeSanad == Forooshgah.NoeSanad.PardakhtBeMoshtari ||
                               pardakht.NoeSanad == Forooshgah.NoeSanad.PardakhtAzTasvieh ||
                               pardakht.NoeSanad == Forooshgah.NoeSanad.PardakhtBeSayer)
	         .Where(pardakht => pardakht.TarafAvalID == sandooghdar.ID)
	         .Where(pardakht => pardakht.SanadHesabSandooghdarID == null)
	         .Where(pardakht => pardakht.TarafAvalID == sandooghdar.ID || pardakht.TarafMoghabelID == sandooghdar.ID)
            .Where(pardakht => pardakht.Tarikh >= azTarikh && pardakht.Tarikh <= taTarikh.AddDays(1))
            .ToEList();

         pardakhtHa = pardakhtha;

         // Cheques on these payments go to ChekHa marked as not received, and the cheque counter
         // is left as it is.
         var pardakhtHayeTasviehedSandooghdar = pardakhtha.Where(pardakht => pardakht.Radifha.Any(radif => radif.GetType() == typeof(DaryaftPardakhtChek))).ToList();

         pardakhtHayeTasviehedSandooghdar.ForEach(delegate(SanadDaryaftPardakht pardakht)
         {
            var listDaryaftPardakhtChek = pardakht.Radifha.Where(radif => radif.GetType() == typeof (DaryaftPardakhtChek));
            listDaryaftPardakhtChek.ToList().ForEach(radif => sanadHesabSandooghdar.ChekHa.Add(new ChekSanadHesabSandooghdar()
                                                                                               {
                                                                                                  Chek = ((DaryaftPardakhtChek) radif).Chek,
                                                                                                  Daryafti = false
                                                                                               }));
         }); 


         var returnValue = sanadHesabSandooghdar.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور خرید" || kholaseh.OnvanNoeSanad == "برگشت از فروش");
         if (returnValue != null)
         {
            // MablaghTasvieh and Mandeh are 0 because these payments are not invoices. The cash
            // sum leaves out documents of kind SharjSandoogh.
            var kholaseh = new KholasehHesabSandooghdar()
            {
               Sanad = sanadHesabSandooghdar,
               NoeSanad = Forooshgah.NoeSanad.Pardakht,
               OnvanNoeSanad = "سایر پرداخت ها",
               Tedad = pardakhtha.Count,
               SarJam = pardakhtha.Sum(pardakht => pardakht.Majmoo),
               MablaghTasvieh = 0,
               Mandeh = 0,
               MablaghNaghd = pardakhtha.Where(pardakht => pardakht.NoeSanad != Forooshgah.NoeSanad.SharjSandoogh).Sum(pardakht => pardakht.MablaghNaghd),
               MablaghChek = pardakhtha.Sum(pardakht => pardakht.MablaghChek),
               MablaghVariz = pardakhtha.Sum(pardakht => pardakht.MablaghVariz),
               MablaghKart = pardakhtha.Sum(pardakht => pardakht.MablaghKart),
               MablaghTakhfifNaghdi = pardakhtha.Sum(pardakht => pardakht.MablaghTakhfifNaghdi)
            };

            sanadHesabSandooghdar.Kholase.Add(kholaseh);
         }

         return sanadHesabSandooghdar;
      }

      /// <summary>
      /// Builds the other-receipts row and records received cheques. Unlike SetKholasehPardakht,
      /// the query runs against ForooshgahContext directly, takes only New documents and does not
      /// test CloseDateString.
      /// </summary>
      private static SanadHesabSandooghdar SetKholasehDaryaft(SanadHesabSandooghdar sanadHesabSandooghdar, Karmand sandooghdar, DateTime azTarikh, DateTime taTarikh, out Commons.Reactive.EList<SanadDaryaftPardakht> daryaftHa)
      {

         // SharjAzSandoogh documents count only when this cashier is first party. The four receipt
         // kinds count when the cashier is on either side.
         var daryafths = ForooshgahContext.SanadDaryaftPardakht
            .Where(daryaft => daryaft.State == EntityState.New)
            .Where(daryaft => (daryaft.NoeSanad == Forooshgah.NoeSanad.SharjAzSandoogh && daryaft.TarafAvalID == sandooghdar.ID) ||
                              daryaft.NoeSanad == Forooshgah.NoeSanad.DaryaftAzMoshtari ||
                              daryaft.NoeSanad == Forooshgah.NoeSanad.DaryaftAzTaminKonandeh ||
                              daryaft.NoeSanad == Forooshgah.NoeSanad.DaryaftAzTasvieh ||
                              daryaft.NoeSanad == Forooshgah.NoeSanad.DaryaftAzSayer)
            .Where(daryaft => daryaft.SanadHesabSandooghdarID == null)
            .Where(daryaft => daryaft.TarafAvalID == sandooghdar.ID || daryaft.TarafMoghabelID == sandooghdar.ID)
            .Where(pardakht => pardakht.Tarikh >= azTarikh && pardakht.Tarikh <= taTarikh.AddDays(1))
            .ToEList();

         daryaftHa = daryafths;
         
         var returnValue = sanadHesabSandooghdar.Kholase.Where(kholaseh => kholaseh.OnvanNoeSanad == "فاکتور فروش" || kholaseh.OnvanNoeSanad == "سفارش" || kholaseh.OnvanNoeSanad == "مرجوعی خرید");
         if (returnValue != null)
         {
            var kholaseh = new KholasehHesabSandooghdar()
            {
               Sanad = sanadHesabSandooghdar,
               NoeSanad = Forooshgah.NoeSanad.Daryaft,
               OnvanNoeSanad = "سایر دریافت ها",
               Tedad = daryafths.Count,
               SarJam = daryafths.Sum(daryaft => daryaft.Majmoo),
               MablaghTasvieh = 0,
               Mandeh = 0,
               MablaghNaghd = daryafths.Sum(daryaft => daryaft.MablaghNaghd),
               MablaghChek = daryafths.Sum(daryaft => daryaft.MablaghChek),
               MablaghVariz = daryafths.Sum(daryaft => daryaft.MablaghVariz),
               MablaghKart = daryafths.Sum(daryaft => daryaft.MablaghKart),
               MablaghTakhfifNaghdi = daryafths.Sum(daryaft => daryaft.MablaghTakhfifNaghdi)
            };

            sanadHesabSandooghdar.Kholase.Add(kholaseh);
         }

         // Only receipts carrying at least one cheque row are walked.
         var daryafthayeTasviheSanadDaryaftPardakht = daryafths.Where(daryaft => daryaft.Radifha.Any(radif => radif.GetType() == typeof(DaryaftPardakhtChek))).ToList();

         int chekCount = 0;
         daryafthayeTasviheSanadDaryaftPardakht.ForEach(delegate(SanadDaryaftPardakht daryaft)
         {
            var listDaryaftPardakhtChek = daryaft.Radifha.Where(radif => radif.GetType() == typeof (DaryaftPardakhtChek));
            listDaryaftPardakhtChek.ToList().ForEach(radif => sanadHesabSandooghdar.ChekHa.Add(new ChekSanadHesabSandooghdar()
                                                                                               {
                                                                                                  Chek = ((DaryaftPardakhtChek) radif).Chek,
                                                                                                  Daryafti = true
                                                                                               }));
            chekCount += listDaryaftPardakhtChek.Count();
         });

         // Adds to the count from the GetKholaseh calls, which run earlier. Example: 2 from those
         // calls and 3 here give 5.
         sanadHesabSandooghdar.TedadKolChekHayeNazdSandoogh += chekCount;

         return sanadHesabSandooghdar;
      }

      /// <summary>
      /// The asnadTasvieh argument is overwritten locally. The result is every stored SanadTasvieh,
      /// filtered in memory to those whose receipt or payment ID is the given document's ID.
      /// </summary>
      public static List<SanadTasvieh> GetSanadTasviehOfSanadDaryaftPardakht(List<SanadTasvieh> asnadTasvieh, SanadDaryaftPardakht sanadDaryaftPardakht)
      {
         using (var sessionHandler = new SessionHandler())
         {
            asnadTasvieh = sessionHandler.Session.Query<SanadTasvieh>().ToList();
            return asnadTasvieh.Where(tasvieh =>
                                      tasvieh.SanadDaryaftID == sanadDaryaftPardakht.ID ||
                                      tasvieh.SanadPardakhtID == sanadDaryaftPardakht.ID).ToList();
         }
      }
      
      /// <summary>
      /// Returns the cheques in the settlement's ChekHa whose latest status is NazdSandoogh,
      /// received and paid-out alike. Reading sanad.ChekHa builds the wrapper if needed.
      /// </summary>
      private static List<Chek> ChekhayeNazdSandoogh(Commons.Reactive.EList<RadifSanadHesabSandooghdar> r, SanadHesabSandooghdar sanad)
      {
         var returnValue = new List<Chek>();

         returnValue = sanad.ChekHa.Where(ch => ch.Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh).Select(ch => ch.Chek).ToList();

         return returnValue;
      }

      private static List<DaryaftiKartKhan> DaryafthayeKartKhan(Commons.Reactive.EList<RadifSanadHesabSandooghdar> r)
      {
         // A linked document qualifies when its type is SanadDaryaftPardakht or its direct base
         // type is SanadDaryaftPardakht or Daryaft. Deeper subclasses that do not match one of
         // those checks are skipped.
         var daryafths = r.Where(radif => radif.SanadMortabet.GetType() == typeof(SanadDaryaftPardakht) || radif.SanadMortabet.GetType().BaseType == typeof (SanadDaryaftPardakht) || radif.SanadMortabet.GetType().BaseType == typeof (Daryaft)).
            Select(radif => (SanadDaryaftPardakht)radif.SanadMortabet).ToList();

         var returnValue = new List<DaryaftiKartKhan>();

         daryafths.ForEach(delegate(SanadDaryaftPardakht sanad)
         {
            // Only rows whose exact type is DaryaftiKartKhan are collected, one entry per row, and
            // each is added to the result in receipt order.
            var listCartKhan = sanad.Radifha.Where(radifSanad => radifSanad.GetType() == typeof (DaryaftiKartKhan)).Select(radif => radif.DaryaftiKartKhan).ToList();
            returnValue.AddRange(listCartKhan);
         }); 
         
         return returnValue;
      }
      
      /// <summary>
      /// Undoes a settlement in order: cheques on linked receipts return to their cashier, the
      /// hand-over payment is deleted, the document links are cleared, and finally this entity is
      /// deleted.
      /// </summary>
      public virtual void DeleteSanadHesabSandooghdar()
      {
         Radifha.ToList().ForEach(delegate(RadifSanadHesabSandooghdar radif)
         {
            var radifSanad = ForooshgahContext.Sanad.FirstOrDefault(sanad => sanad.ID == radif.SanadMortabetID);
            if (radifSanad is Daryaft || radifSanad.GetType().BaseType == typeof(Daryaft))
            {
               radifSanad.Radifha.ToList().ForEach(delegate(RadifSanad radifDaryaft)
               {
	               if(radifDaryaft is DaryaftPardakhtChek)
	               {
		               Chek chek = ForooshgahContext.Chek.FirstOrDefault(c => c.ID == ((DaryaftPardakhtChek) radifDaryaft).ChekID);
		               // Only cheques in one of the four listed states move back. Return here
		               // leaves only this row's callback, so the other rows are still processed.
		               if(chek.AkharinVazeyatChek != VazeyatChek.NazdSandoogh && chek.AkharinVazeyatChek != VazeyatChek.OdatShodeh && chek.AkharinVazeyatChek != VazeyatChek.BargashtShodeh && chek.AkharinVazeyatChek != VazeyatChek.SaderShodeh) return;
		               // The cheque goes back to the cashier of the receipt that brought it in,
		               // and is saved one at a time.
		               chek.MahalChek = radifDaryaft.Sanad.Sandooghdar;
		               chek.Save();
	               }
               });
            } 
         });

         // SingleOrDefault throws if more than one hand-over matches this cashier, this settlement
         // and this kind.
         Pardakht sandoogh = ForooshgahContext.PardakhtWithoutFetch.SingleOrDefault(sandoogh => sandoogh.Sandooghdar.ID == this.SandooghdarID && sandoogh.SanadHesabSandooghdar.ID == this.ID && sandoogh.NoeSanad == Forooshgah.NoeSanad.SandooghBeSandooghMarkazi);
         if (sandoogh != null) sandoogh.Delete();

         using (SessionHandler session = new SessionHandler())
         {
            // Clearing the link returns these documents to the pool that the next Create selects
            // from.
            session.Session.Execute("UPDATE dbo.Sanad SET SanadHesabSandooghdarID = NULL WHERE SanadHesabSandooghdarID = " + this.ID);
         }

         // Runs last, after the linked documents and the hand-over have been released.
         this.Delete();
      }

      /// <summary>
      /// Deletion is allowed only when this settlement is the last of the cashier's settlements in
      /// the active fiscal period, and when every cheque on its hand-over payment is still on hand,
      /// returned, bounced or issued.
      /// </summary>
      public virtual bool DeleteAvailable()
      {
         bool returnValue = true;
         // First throws if there is no active fiscal period.
         int dorehMaliID = ForooshgahContext.DorehMaliFaal.First().ID;

         // Settlements are ordered by ID, so the highest ID counts as the latest.
         List<SanadHesabSandooghdar> sanads =
            ForooshgahContext.SanadHesabSandooghdarForList.Where(
               sanad => sanad.SandooghdarForooshgahID == SandooghdarID && sanad.DorehMaliID == dorehMaliID).OrderBy(sanad => sanad.ID).ToList();

         if (sanads.Any())
         {
            // Only the last of the cashier's settlements in the period may be deleted.
            if (sanads.Last().ID != ID) return false;            
         }
         else
         {
            // With no settlements for this cashier in the period, including when this one belongs
            // to another period, deletion is refused.
            return false;
         }
         
         // Without a hand-over payment, only the position rule above applies.
         Pardakht sandoogh = ForooshgahContext.Pardakht.FirstOrDefault(p => p.SanadHesabSandooghdarID == ID && p.NoeSanad == Forooshgah.NoeSanad.SandooghBeSandooghMarkazi);
         if (sandoogh != null)
         {
            sandoogh.Radifha.Where(radif => radif is DaryaftPardakhtChek).ToList()
               .ForEach(delegate(RadifSanadDaryaftPardakht radif)
               {
                  // One cheque outside the four allowed states is enough to make the result false,
                  // and later cheques cannot turn it back to true.
                  var eqm = ((DaryaftPardakhtChek) radif).Chek.AkharinVazeyatChek;
                  if (eqm != VazeyatChek.NazdSandoogh && eqm != VazeyatChek.OdatShodeh && eqm != VazeyatChek.BargashtShodeh &&
                      eqm != VazeyatChek.SaderShodeh)
                     returnValue = false;
               });
         }

         return returnValue;
      }
   }
}
