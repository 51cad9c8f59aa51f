/*
 * Models a Chek entity whose AkharinVazeyatChek status moves through eight named events, with
 * bookkeeping attached to some of those moves. GetEventsConditions and GetNonRaisableEventReason
 * describe when an event may run. RaiseEvent writes the new status and then calls
 * CallEventBusiness. For Esterdad and VosoolMostaghim, CallEventBusiness may create and confirm a
 * Pardakht or Daryaft, and for Esterdad, VosoolMostaghim and Bargasht it reads related
 * DaryaftPardakhtChek rows; for every event it stamps the status date. When the automatic setting
 * and persistence are both on, it hands off to CreateSanadMali, which builds a balanced two-line
 * entry only for VosoolMostaghim. The rest are change-notifying properties, foreign-key ID mirrors
 * and Available flags.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Mercury.Framework;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Reactive;

namespace Forooshgah
{

    /// <summary>
    /// Registered under the Name and System given in EntityInfo; IEntityWithEvents is met partly
    /// through the explicit GetEventsConditions below, which wraps the typed version.
    /// </summary>
    [EntityInfo(Name="Chek",System="LayerC")]
    public class Chek : EntityObject, IEntityWithEvents
    {
        private int _ID;
        private Bank _Bank;
        private string _CodeShobeh;
        private string _NamShobeh;
        private HesabBanki _ShomarehHesabChek;
        private string _SharhChek;
        private string _PoshtNomreh;
        private int _ShomarehDastehChek;
        /// <summary>
        /// Current status; RaiseEvent overwrites it for each of the eight events, and the event
        /// conditions and the NazdMa, NazdBank and NazdAnha flags all read it.
        /// </summary>
        private VazeyatChek? _AkharinVazeyatChek;
        private DateTime? _TarikhAkharinVazeyatChek;
        private decimal _Mablagh;
        private string _ShomarehMadrak;
        /// <summary>
        /// Direction flag read by most event conditions: true and false select different Esterdad
        /// branches in CallEventBusiness, and null matches neither of them.
        /// </summary>
        private bool? _IsDaryafti;
        private DateTime? _Tarikh;
        private TarafHesab _MahalChek;
        private TarafHesab _SaderKonandehChek;

        public Chek()
        {
            // When DefaultDate has a value, both date fields start from it; otherwise both stay
            // null until assigned.
            if (EntityObject.DefaultDate.HasValue)
            {
                this.TarikhAkharinVazeyatChek = DefaultDate;
                this.Tarikh = DefaultDate;
            }
        }

        /// <summary>
        /// Equivalent to (AkharinVazeyatChekNazdMa and IsDaryafti true) or
        /// (AkharinVazeyatChekNazdAnha and IsDaryafti false). Example: TahvilShodeh with IsDaryafti
        /// false gives true, while the same status with IsDaryafti true gives false. The type is
        /// nullable, but this getter only ever returns true or false, which is why the Esterdad
        /// condition can read .Value from it.
        /// </summary>
        public virtual bool? GhabelEsterdad
        {
            get
            {
                // Comparing a bool? with == true gives false for null, so a check whose IsDaryafti
                // is null never satisfies either branch.
                if ((this.AkharinVazeyatChek == VazeyatChek.NazdSandoogh || this.AkharinVazeyatChek == VazeyatChek.OdatShodeh || this.AkharinVazeyatChek == VazeyatChek.BargashtShodeh || this.AkharinVazeyatChek == VazeyatChek.SaderShodeh || this.AkharinVazeyatChek == VazeyatChek.MostaradShodeh) && this.IsDaryafti == true)
                    return true;
                else if ((this.AkharinVazeyatChek == VazeyatChek.TahvilShodeh && this.IsDaryafti == false))
                    return true; 
                else
                    return false;
            }
        }

        /// <summary>
        /// When this is reached from RaiseEvent, the new status has already been written, so
        /// AkharinVazeyatChek holds the target state here. The base call runs first. Any branch may
        /// replace tarafSanad, the party later handed to CreateSanadMali. Vagozari, Vosool, Odat,
        /// Kharj and Tahvil have no branch, so they only get the date stamp at the end.
        /// </summary>
        public override void CallEventBusiness(string eventName)
        {
            base.CallEventBusiness(eventName);
            // Default party passed to CreateSanadMali when no branch below replaces it.
            TarafHesab tarafSanad = new TarafHesab();

            // Esterdad with IsDaryafti true finds this check's DaryaftPardakhtChek row whose Sanad
            // is one of the five Daryaft kinds. It then issues a Pardakht that places the check
            // with that Daryaft's TarafMoghabel.
            if (eventName == "Esterdad" && this.IsDaryafti == true)
            {
                DaryaftPardakhtChek daryaftPardakht = ForooshgahContext.DaryaftPardakhtChek.FirstOrDefault(p => p.ChekID == this.ID && (p.Sanad.NoeSanad == NoeSanad.Daryaft || p.Sanad.NoeSanad == NoeSanad.DaryaftAzMoshtari || p.Sanad.NoeSanad == NoeSanad.DaryaftAzTaminKonandeh || p.Sanad.NoeSanad == NoeSanad.DaryaftAzSayer || p.Sanad.NoeSanad == NoeSanad.DaryaftAzTasvieh));

                // With no matching row, no Pardakht is created, but the date stamp and
                // CreateSanadMali below still run with the default party.
                if (daryaftPardakht != null)
                {
                    // Loads the Daryaft through the row's Sanad ID; First throws if no Daryaft has
                    // that ID.
                    Daryaft daryaft = ForooshgahContext.Daryaft.First(sanad => sanad.ID == daryaftPardakht.Sanad.ID);

                    Pardakht pardakht = new Pardakht();
                    // AfterCreation runs before any field is set, so the assignments below take
                    // precedence over whatever it sets for those fields.
                    pardakht.AfterCreation();

                    // NoeSanad becomes Pardakht when the Daryaft has one of the same five kinds
                    // the lookup filtered on; otherwise it keeps its AfterCreation value.
                    if (daryaft.NoeSanad == NoeSanad.DaryaftAzSayer || daryaft.NoeSanad == NoeSanad.Daryaft || daryaft.NoeSanad == NoeSanad.DaryaftAzMoshtari || daryaft.NoeSanad == NoeSanad.DaryaftAzTaminKonandeh || daryaft.NoeSanad == NoeSanad.DaryaftAzTasvieh)
                        pardakht.NoeSanad = NoeSanad.Pardakht;

                    // Both parties are copied unchanged from the Daryaft, so the Pardakht runs
                    // between the same two sides.
                    pardakht.TarafMoghabel = daryaft.TarafMoghabel;
                    pardakht.TarafAval = daryaft.TarafAval;

                    // Loads the context's own instance of this check, so the new line below refers
                    // to that object. Status, date and MahalChek are set on that instance, and
                    // MahalChek is then mirrored onto this.
                    Chek chek = ForooshgahContext.Chek.First(_chek => _chek.ID == this.ID);
                    chek.AkharinVazeyatChek = VazeyatChek.MostaradShodeh;
                    chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
                    chek.MahalChek = daryaft.TarafMoghabel;
                    this.MahalChek = chek.MahalChek;

                    // The single line reuses this check's Mablagh and ShomarehMadrak. A check of
                    // 1,200,000 therefore gives the Pardakht one check line of 1,200,000.
                    DaryaftPardakhtChek newDaryaftPardakhtChek = new DaryaftPardakhtChek() { NoeVajh = NoeVajh.Chek, Chek = chek, Mablagh = this.Mablagh, ShomarehMadrak = this.ShomarehMadrak };
                    pardakht.Radifha.Add(newDaryaftPardakhtChek);

                    // The flag has to be set before Confirm is called if Confirm is to see it.
                    pardakht.IsFromChekEvents = true;

                    pardakht.Confirm();

                    tarafSanad = daryaft.TarafMoghabel; //taraf sanad morede nazdik be sanade mali
                }

            }
            else if (eventName == "Esterdad" && this.IsDaryafti == false)
            {
                // Esterdad with IsDaryafti false mirrors the branch above, building a Daryaft
                // against the Pardakht linked to this check.
                Daryaft daryaft = new Daryaft();
                daryaft.AfterCreation();
                // The receipt only reverses the payment: it neither offsets open invoices nor refunds a surplus.
                daryaft.KasrAzTalabAutomatically = daryaft.EzafehVariziPardakhtShavad = false;

                // Filters on the five Pardakht kinds, the counterparts of the Daryaft kinds in the
                // branch above.
                DaryaftPardakhtChek daryaftPardakht = ForooshgahContext.DaryaftPardakhtChek.First(p => p.ChekID == this.ID && (p.Sanad.NoeSanad == NoeSanad.Pardakht || p.Sanad.NoeSanad == NoeSanad.PardakhtBeMoshtari || p.Sanad.NoeSanad == NoeSanad.PardakhtBeTaminKonandeh || p.Sanad.NoeSanad == NoeSanad.PardakhtBeSayer || p.Sanad.NoeSanad == NoeSanad.PardakhtAzTasvieh));
                if (daryaftPardakht != null)
                {
                    Pardakht pardakht = ForooshgahContext.Pardakht.First(sanad => sanad.ID == daryaftPardakht.Sanad.ID);

                    // Only a plain Pardakht maps to NoeSanad.Daryaft; the other four kinds leave
                    // the Daryaft's NoeSanad as AfterCreation set it.
                    if (pardakht.NoeSanad == NoeSanad.Pardakht)
                        daryaft.NoeSanad = NoeSanad.Daryaft;

                    daryaft.TarafMoghabel = pardakht.TarafMoghabel;
                    daryaft.TarafAval = pardakht.TarafAval;

                    // As in the first branch, the changes go onto the context's instance and
                    // MahalChek is copied back to this.
                    Chek chek = ForooshgahContext.Chek.First(_chek => _chek.ID == this.ID);
                    chek.AkharinVazeyatChek = VazeyatChek.MostaradShodeh;
                    chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
                    // Unlike the first branch, the location becomes the Pardakht's TarafAval
                    // rather than its TarafMoghabel.
                    chek.MahalChek = pardakht.TarafAval;
                    this.MahalChek = chek.MahalChek;

                    DaryaftPardakhtChek newDaryaftPardakhtChek = new DaryaftPardakhtChek() { NoeVajh = NoeVajh.Chek, Chek = chek, Mablagh = this.Mablagh, ShomarehMadrak = this.ShomarehMadrak };
                    daryaft.Radifha.Add(newDaryaftPardakhtChek);
                }

                // Confirm sits outside the row block. This branch never updates tarafSanad, so
                // CreateSanadMali gets the default party.
                daryaft.Confirm();
            }
            else if (eventName == "VosoolMostaghim")
            {
                // VosoolMostaghim records a generated SharjSandoogh Pardakht. Its TarafAval is the
                // SandooghMarkazi whose ID is 3, its TarafMoghabel is the LoggedInSandooghdar, and
                // it holds one Naghdi line for this check's Mablagh.
                Pardakht pardakht = new Pardakht();
                pardakht.AfterCreation();

                pardakht.NoeSanad = NoeSanad.SharjSandoogh;
                pardakht.TarafAval = ForooshgahContext.SandooghMarkazi.Where(t => t.ID == 3).GetResult();
                pardakht.TarafMoghabel = ForooshgahContext.LoggedInSandooghdar;
                pardakht.IsGenerated = true;

                // Unlike the Esterdad branches, the line is a Naghdi line rather than a check
                // line, for the same amount as the check.
                RadifSanadDaryaftPardakht radifNaghdi = new Naghdi() { NoeVajh = NoeVajh.Naghdi, Mablagh = this.Mablagh };
                pardakht.Radifha.Add(radifNaghdi);
                pardakht.Confirm();

                // taraf sanad morede nazdik be sanade mali 
                DaryaftPardakhtChek daryaftPardakht = ForooshgahContext.DaryaftPardakhtChek.FirstOrDefault(p => p.ChekID == this.ID && p.Sanad.Type == "Daryaft");
                // The row is matched by Sanad.Type "Daryaft" rather than by NoeSanad. The
                // Daryaft's TarafMoghabel becomes the credit-side party in CreateSanadMali's
                // VosoolMostaghim entry.
                if (daryaftPardakht != null)
                {
                    Daryaft daryaft = ForooshgahContext.Daryaft.First(sanad => sanad.ID == daryaftPardakht.Sanad.ID);
                    tarafSanad = daryaft.TarafMoghabel; 
                }
            }

            else if (eventName == "Bargasht")
            {
                // Bargasht only looks up the party. CreateSanadMali's Bargasht case adds no entry,
                // so this event creates no document here.
                DaryaftPardakhtChek daryaftPardakht = ForooshgahContext.DaryaftPardakhtChek.FirstOrDefault(p => p.ChekID == this.ID && p.Sanad.Type == "Daryaft");
                if (daryaftPardakht != null)
                {
                    Daryaft daryaft = ForooshgahContext.Daryaft.First(sanad => sanad.ID == daryaftPardakht.Sanad.ID);
                    tarafSanad = daryaft.TarafMoghabel; // taraf sanad morede nazdik be sanade mali
                }
            }

            // Runs for every event name, including unknown ones, so the status date always moves
            // to the current date.
            this.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;

            // CreateSanadMali runs only when the SanadMaliAutomatic setting is true and
            // MercuryContext.Persistence is also true.
            if (ForooshgahContext.OmoomiSettings.SanadMaliAutomatic == true)
                if (MercuryContext.Persistence)
                    CreateSanadMali(eventName, tarafSanad);
        }

        /// <summary>
        /// Returns true only for NazdSandoogh; every other status, including null, gives false.
        /// </summary>
        public virtual bool VirayeshAvailable()
        {
            if (this.AkharinVazeyatChek == VazeyatChek.NazdSandoogh)
                return true;
            else
                return false;
        }

        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [Required]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public override int ID
        {
            get { return this._ID; }
            // Every property setter in this class follows the same pattern: capture the old value,
            // assign, run the member's Validate_* check if it has one, then raise
            // OnPropertyChanged with the old and new values.
            set
            {
                var oldValue = this._ID;
                this._ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "NoeChek")]
        [Required]
        [System.ComponentModel.DefaultValue(Forooshgah.NoeChek.Aadi)]
        public virtual NoeChek? NoeChek
        {
            get { return this._NoeChek; }
            set
            {
                var oldValue = this._NoeChek;
                this._NoeChek = value;
                // Validate_Enum reads the property after assignment, so it checks the value just
                // stored.
                Validate_Enum("NoeChek", this.NoeChek);
                OnPropertyChanged("NoeChek", oldValue, value);
            }
        }
        /// <summary>
        /// Initialised to Aadi to match the DefaultValue attribute, so a new Chek already has a
        /// NoeChek and NoeChekAvailable is true before any assignment.
        /// </summary>
        private NoeChek? _NoeChek = Forooshgah.NoeChek.Aadi;

        [EntityPropertyInfo(Name = "Bank", ManyToOneColumns = "BankID")]
        [Required]
        public virtual Bank Bank
        {
            get { return this._Bank; }
            set
            {
                var oldValue = this._Bank;
                this._Bank = value;

                // Unless ForeignKeyInsertUpdate is set, BankID follows the navigation: a Bank with
                // ID 7 sets BankID to 7, and null clears it. The else pairs with the inner null
                // check, so while ForeignKeyInsertUpdate is set, BankID is left as it is.
                if (!ForeignKeyInsertUpdate)
                    if (this._Bank != null)
                        BankID = this._Bank.ID;
                    else
                        BankID = null;
                
                Validate_Entity("Bank", this.Bank);
                OnPropertyChanged("Bank", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "CodeShobeh")]
        [Required]
        public virtual string CodeShobeh
        {
            get { return this._CodeShobeh; }
            set
            {
                var oldValue = this._CodeShobeh;
                this._CodeShobeh = value;
                Validate_String("CodeShobeh", CodeShobeh);
                OnPropertyChanged("CodeShobeh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "NamShobeh")]
        public virtual string NamShobeh
        {
            get { return this._NamShobeh; }
            set
            {
                var oldValue = this._NamShobeh;
                this._NamShobeh = value;
                OnPropertyChanged("NamShobeh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "ShomarehHesabChek", ManyToOneColumns = "ShomarehHesabChekID")]
        public virtual HesabBanki ShomarehHesabChek
        {
            get { return this._ShomarehHesabChek; }
            set
            {
                var oldValue = this._ShomarehHesabChek;
                this._ShomarehHesabChek = value;

                // Same ID synchronisation as Bank, here keeping ShomarehHesabChekID in step.
                if (!ForeignKeyInsertUpdate)
                    if (this._ShomarehHesabChek != null)
                        ShomarehHesabChekID = this._ShomarehHesabChek.ID;
                    else
                        ShomarehHesabChekID = null;

                OnPropertyChanged("ShomarehHesabChek", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "SharhChek")]
        [Required]
        public virtual string SharhChek
        {
            get { return this._SharhChek; }
            set
            {
                var oldValue = this._SharhChek;
                this._SharhChek = value;
                Validate_String("SharhChek", SharhChek);
                OnPropertyChanged("SharhChek", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "PoshtNomreh")]
        public virtual string PoshtNomreh
        {
            get { return this._PoshtNomreh; }
            set
            {
                var oldValue = this._PoshtNomreh;
                this._PoshtNomreh = value;
                OnPropertyChanged("PoshtNomreh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "ShomarehDastehChek")]
        public virtual int ShomarehDastehChek
        {
            get { return this._ShomarehDastehChek; }
            set
            {
                var oldValue = this._ShomarehDastehChek;
                this._ShomarehDastehChek = value;
                OnPropertyChanged("ShomarehDastehChek", oldValue, value);
            }
        }

        /// <summary>
        /// Marked IsEventTarget; RaiseEvent assigns this property for each of the eight events
        /// before calling CallEventBusiness.
        /// </summary>
        [EntityPropertyInfo(Name = "AkharinVazeyatChek", IsEventTarget=true)]
        public virtual VazeyatChek? AkharinVazeyatChek
        {
            get { return this._AkharinVazeyatChek; }
            set
            {
                var oldValue = this._AkharinVazeyatChek;
                this._AkharinVazeyatChek = value;
                OnPropertyChanged("AkharinVazeyatChek", oldValue, value);
            }
        }
        
        [EntityPropertyInfo(Name = "TarikhAkharinVazeyatChek")]
        public virtual DateTime? TarikhAkharinVazeyatChek
        {
            get { return this._TarikhAkharinVazeyatChek; }
            set
            {
                var oldValue = this._TarikhAkharinVazeyatChek;
                this._TarikhAkharinVazeyatChek = value;
                OnPropertyChanged("TarikhAkharinVazeyatChek", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "Mablagh")]
        [Required]
        public virtual decimal Mablagh
        {
            get { return this._Mablagh; }
            set
            {
                var oldValue = this._Mablagh;
                this._Mablagh = value;
                // Validate_Decimal runs on each assignment and again in Validate.
                Validate_Decimal("Mablagh", Mablagh);
                OnPropertyChanged("Mablagh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "ShomarehMadrak")]
        [Required]
        public virtual string ShomarehMadrak
        {
            get { return this._ShomarehMadrak; }
            set
            {
                var oldValue = this._ShomarehMadrak;
                this._ShomarehMadrak = value;
                Validate_String("ShomarehMadrak", ShomarehMadrak);
                OnPropertyChanged("ShomarehMadrak", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "IsDaryafti")]
        public virtual bool? IsDaryafti
        {
            get { return this._IsDaryafti; }
            set
            {
                var oldValue = this._IsDaryafti;
                this._IsDaryafti = value;
                OnPropertyChanged("IsDaryafti", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "Tarikh")]
        [Required]
        public virtual DateTime? Tarikh
        {
            get { return this._Tarikh; }
            set
            {
                var oldValue = this._Tarikh;
                this._Tarikh = value;
                Validate_DateTime("Tarikh", Tarikh);
                OnPropertyChanged("Tarikh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "MahalChek", ManyToOneColumns = "MahalChekID")]
        public virtual TarafHesab MahalChek
        {
            get { return this._MahalChek; }
            set
            {
                var oldValue = this._MahalChek;
                this._MahalChek = value;

                // Same ID synchronisation as Bank, applied to MahalChekID; CallEventBusiness
                // assigns MahalChek during Esterdad, so MahalChekID follows it there too.
                if (!ForeignKeyInsertUpdate)
                    if (this._MahalChek != null)
                        this.MahalChekID = this._MahalChek.ID;
                    else
                        this.MahalChekID = null;

                OnPropertyChanged("MahalChek", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "SaderKonandehChek", ManyToOneColumns = "SaderKonandehChekID")]
        public virtual TarafHesab SaderKonandehChek
        {
            get { return this._SaderKonandehChek; }
            set
            {
                var oldValue = this._SaderKonandehChek;
                this._SaderKonandehChek = value;

                // Same ID synchronisation as Bank, applied to SaderKonandehChekID.
                if (!ForeignKeyInsertUpdate)
                    if (this._SaderKonandehChek != null)
                        this.SaderKonandehChekID = this._SaderKonandehChek.ID;
                    else
                        this.SaderKonandehChekID = null;

                OnPropertyChanged("SaderKonandehChek", oldValue, value);
            }
        }

        /// <summary>
        /// These four nullable ID properties are filled by the navigation setters above unless
        /// ForeignKeyInsertUpdate is set, and hold null when the reference is null.
        /// </summary>
        [EntityPropertyInfo(Name = "BankID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> BankID { get; set; }

        [EntityPropertyInfo(Name = "ShomarehHesabChekID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> ShomarehHesabChekID { get; set; }

        [EntityPropertyInfo(Name = "MahalChekID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> MahalChekID { get; set; }

        [EntityPropertyInfo(Name = "SaderKonandehChekID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> SaderKonandehChekID { get; set; }

        /// <summary>
        /// True for four statuses. MostaradShodeh belongs both to this set and to
        /// AkharinVazeyatChekNazdMa, so a check in that status reports true from both.
        /// </summary>
        public virtual bool AkharinVazeyatChekKharejShodeh
        {
            get
            {
                return AkharinVazeyatChek == VazeyatChek.VosoolShodeh || AkharinVazeyatChek == VazeyatChek.KharjShodeh || AkharinVazeyatChek == VazeyatChek.MostaradShodeh || AkharinVazeyatChek == VazeyatChek.NaghdShodeh;
            }
        }

        /// <summary>
        /// The same five statuses used by GhabelEsterdad and by the Vagozari, VosoolMostaghim,
        /// Kharj and Tahvil conditions.
        /// </summary>
        public virtual bool AkharinVazeyatChekNazdMa
        {
            get
            {
                return AkharinVazeyatChek == VazeyatChek.NazdSandoogh || AkharinVazeyatChek == VazeyatChek.OdatShodeh || AkharinVazeyatChek == VazeyatChek.BargashtShodeh || AkharinVazeyatChek == VazeyatChek.SaderShodeh || AkharinVazeyatChek == VazeyatChek.MostaradShodeh;
            }
        }

        /// <summary>
        /// VagozarShodeh is the only status from which the Odat and Bargasht conditions can hold.
        /// </summary>
        public virtual bool AkharinVazeyatChekNazdBank
        {
            get
            {
                return AkharinVazeyatChek == VazeyatChek.VagozarShodeh;
            }
        }

        /// <summary>
        /// TahvilShodeh is the status GhabelEsterdad accepts when IsDaryafti is false.
        /// </summary>
        public virtual bool AkharinVazeyatChekNazdAnha
        {
            get
            {
                return AkharinVazeyatChek == VazeyatChek.TahvilShodeh;
            }
        }

        /// <summary>
        /// The Available flags report whether a member holds a value; reference and nullable
        /// members compare against null.
        /// </summary>
        public virtual bool NoeChekAvailable
        {
            get { return NoeChek != null; }
        }

        public virtual bool BankAvailable
        {
            get { return Bank != null; }
        }

        public virtual bool CodeShobehAvailable
        {
            get { return CodeShobeh != null; }
        }

        public virtual bool NamShobehAvailable
        {
            get { return NamShobeh != null; }
        }

        public virtual bool ShomarehHesabChekAvailable
        {
            get { return ShomarehHesabChek != null; }
        }

        public virtual bool SharhChekAvailable
        {
            get { return SharhChek != null; }
        }

        public virtual bool PoshtNomrehAvailable
        {
            get { return PoshtNomreh != null; }
        }

        public virtual bool ShomarehDastehChekAvailable
        {
            // ShomarehDastehChek is a non-nullable int, so zero counts as absent: a value of 0
            // reports false.
            get { return ShomarehDastehChek != 0; }
        }

        public virtual bool AkharinVazeyatChekAvailable
        {
            get { return AkharinVazeyatChek != null; }
        }

        public virtual bool TarikhAkharinVazeyatChekAvailable
        {
            get { return TarikhAkharinVazeyatChek != null; }
        }

        public virtual bool MablaghAvailable
        {
            // Likewise, a Mablagh of 0 reports false even though 0 is a stored value.
            get { return Mablagh != 0; }
        }

        public virtual bool ShomarehMadrakAvailable
        {
            get { return ShomarehMadrak != null; }
        }

        public virtual bool IsDaryaftiAvailable
        {
            get { return IsDaryafti != null; }
        }

        public virtual bool TarikhAvailable
        {
            get { return Tarikh != null; }
        }

        public virtual bool MahalChekAvailable
        {
            get { return MahalChek != null; }
        }

        public virtual bool SaderKonandehChekAvailable
        {
            get { return SaderKonandehChek != null; }
        }

        public virtual bool GhabelEsterdadAvailable
        {
            // GhabelEsterdad's getter returns only true or false, so this flag is true for every
            // Chek.
            get { return GhabelEsterdad != null; }
        }

        public override String Identifier
        {
            get
            {
                // The ID as text: ID 42 gives "42", and an ID still at its default 0 gives "0".
                return ID.ToString();
            }
        }

        /// <summary>
        /// Lists all eight event names. The same names key GetEventsConditions,
        /// GetNonRaisableEventReason and RaiseEvent, so a new event has to be added to each of
        /// them.
        /// </summary>
        public override IList GetAllEvents()
        {
            IList allEvents = new System.Collections.ArrayList();
            allEvents.Add("Vagozari");
            allEvents.Add("Vosool");
            allEvents.Add("Odat");
            allEvents.Add("Bargasht");
            allEvents.Add("VosoolMostaghim");
            allEvents.Add("Esterdad");
            allEvents.Add("Kharj");
            allEvents.Add("Tahvil");
            return allEvents;
        }

        /// <summary>
        /// Explicit interface form: copies the typed conditions into a dictionary of untyped
        /// LambdaExpression values under the same keys.
        /// </summary>
        Dictionary<String, LambdaExpression> IEntityWithEvents.GetEventsConditions()
        {
            return GetEventsConditions().ToDictionary(pair => pair.Key, pair => (LambdaExpression)pair.Value);
        }

        /// <summary>
        /// Each condition is an expression tree over a Chek. Vosool and Esterdad do not read
        /// IsDaryafti directly. The others read IsDaryafti.Value, which requires IsDaryafti to be
        /// non-null when the expression is compiled and run.
        /// </summary>
        public virtual Dictionary<string, Expression<Func<Chek, bool>>> GetEventsConditions()
        {
            Dictionary<string, Expression<Func<Chek, bool>>> eventsDictionary = new Dictionary<string, Expression<Func<Chek, bool>>>();
            eventsDictionary.Add("Vagozari", _Chek => (_Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh || _Chek.AkharinVazeyatChek == VazeyatChek.OdatShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.BargashtShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.SaderShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.MostaradShodeh) && _Chek.IsDaryafti.Value == true);
            // Vosool accepts VagozarShodeh or TahvilShodeh whatever the direction.
            eventsDictionary.Add("Vosool", _Chek => _Chek.AkharinVazeyatChek == VazeyatChek.VagozarShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.TahvilShodeh);
            // Odat and Bargasht share one condition: VagozarShodeh with IsDaryafti true.
            eventsDictionary.Add("Odat", _Chek => _Chek.AkharinVazeyatChek == VazeyatChek.VagozarShodeh && _Chek.IsDaryafti.Value == true);
            eventsDictionary.Add("Bargasht", _Chek => _Chek.AkharinVazeyatChek == VazeyatChek.VagozarShodeh && _Chek.IsDaryafti.Value == true);
            eventsDictionary.Add("VosoolMostaghim", _Chek => (_Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh || _Chek.AkharinVazeyatChek == VazeyatChek.OdatShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.BargashtShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.SaderShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.MostaradShodeh) && _Chek.IsDaryafti.Value == true);
            // Esterdad rests entirely on GhabelEsterdad; the leading true does not change the
            // result.
            eventsDictionary.Add("Esterdad", _Chek => true && _Chek.GhabelEsterdad.Value);
            eventsDictionary.Add("Kharj", _Chek => (_Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh || _Chek.AkharinVazeyatChek == VazeyatChek.OdatShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.BargashtShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.SaderShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.MostaradShodeh) && _Chek.IsDaryafti.Value == true);
            // Tahvil uses the same five statuses as Vagozari, VosoolMostaghim and Kharj, but it is
            // the only condition requiring IsDaryafti false.
            eventsDictionary.Add("Tahvil", _Chek => (_Chek.AkharinVazeyatChek == VazeyatChek.NazdSandoogh || _Chek.AkharinVazeyatChek == VazeyatChek.OdatShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.BargashtShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.SaderShodeh || _Chek.AkharinVazeyatChek == VazeyatChek.MostaradShodeh) && _Chek.IsDaryafti.Value == false);
            return eventsDictionary;
        }

        /// <summary>
        /// Builds the explanation for an event that cannot run. Each known name gets a
        /// NonRaisableEvent. An item is added only when the status is outside the allowed set; it
        /// names the status RaiseEvent would assign, the property checked and the accepted
        /// statuses. IsDaryafti is never reported, and an unknown name returns null.
        /// </summary>
        public override NonRaisableEvent GetNonRaisableEventReason(String eventName)
        {
            NonRaisableEvent nre = null;

            if (eventName == "Vagozari")
            {
                nre = new NonRaisableEvent("&&");

                // Example: a check at VagozarShodeh is outside the five allowed statuses, so one
                // item is added listing them.
                if (AkharinVazeyatChek != VazeyatChek.NazdSandoogh && AkharinVazeyatChek != VazeyatChek.OdatShodeh && AkharinVazeyatChek != VazeyatChek.BargashtShodeh && AkharinVazeyatChek != VazeyatChek.SaderShodeh && AkharinVazeyatChek != VazeyatChek.MostaradShodeh) nre.AddItem(new NonRaisableEventItem("VagozarShodeh", "AkharinVazeyatChek", new[] { "NazdSandoogh", "OdatShodeh", "BargashtShodeh", "SaderShodeh", "MostaradShodeh" }));
            }
            if (eventName == "Vosool")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.VagozarShodeh && AkharinVazeyatChek != VazeyatChek.TahvilShodeh) nre.AddItem(new NonRaisableEventItem("VosoolShodeh", "AkharinVazeyatChek", new[] { "VagozarShodeh", "TahvilShodeh" }));
            }
            if (eventName == "Odat")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.VagozarShodeh) nre.AddItem(new NonRaisableEventItem("OdatShodeh", "AkharinVazeyatChek", new[] { "VagozarShodeh" }));
            }
            if (eventName == "Bargasht")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.VagozarShodeh) nre.AddItem(new NonRaisableEventItem("BargashtShodeh", "AkharinVazeyatChek", new[] { "VagozarShodeh" }));
            }
            if (eventName == "VosoolMostaghim")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.NazdSandoogh && AkharinVazeyatChek != VazeyatChek.OdatShodeh && AkharinVazeyatChek != VazeyatChek.BargashtShodeh && AkharinVazeyatChek != VazeyatChek.SaderShodeh && AkharinVazeyatChek != VazeyatChek.MostaradShodeh) nre.AddItem(new NonRaisableEventItem("NaghdShodeh", "AkharinVazeyatChek", new[] { "NazdSandoogh", "OdatShodeh", "BargashtShodeh", "SaderShodeh", "MostaradShodeh" }));
            }
            if (eventName == "Esterdad")
            {
                // Esterdad gets a NonRaisableEvent to which no item is ever added.
                nre = new NonRaisableEvent("&&");
            }
            if (eventName == "Kharj")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.NazdSandoogh && AkharinVazeyatChek != VazeyatChek.OdatShodeh && AkharinVazeyatChek != VazeyatChek.BargashtShodeh && AkharinVazeyatChek != VazeyatChek.SaderShodeh && AkharinVazeyatChek != VazeyatChek.MostaradShodeh) nre.AddItem(new NonRaisableEventItem("KharjShodeh", "AkharinVazeyatChek", new[] { "NazdSandoogh", "OdatShodeh", "BargashtShodeh", "SaderShodeh", "MostaradShodeh" }));
            }
            if (eventName == "Tahvil")
            {
                nre = new NonRaisableEvent("&&");

                if (AkharinVazeyatChek != VazeyatChek.NazdSandoogh && AkharinVazeyatChek != VazeyatChek.OdatShodeh && AkharinVazeyatChek != VazeyatChek.BargashtShodeh && AkharinVazeyatChek != VazeyatChek.SaderShodeh && AkharinVazeyatChek != VazeyatChek.MostaradShodeh) nre.AddItem(new NonRaisableEventItem("TahvilShodeh", "AkharinVazeyatChek", new[] { "NazdSandoogh", "OdatShodeh", "BargashtShodeh", "SaderShodeh", "MostaradShodeh" }));
            }
            return nre;
        }

        /// <summary>
        /// Writes the target status first and only then calls CallEventBusiness, so the business
        /// step sees the new status. This method does not evaluate the conditions itself. An
        /// unknown name changes no status but still reaches CallEventBusiness, which then only
        /// stamps the date.
        /// </summary>
        public override void RaiseEvent(String eventName)
        {
            if (eventName == "Vagozari")
            {
                this.AkharinVazeyatChek = VazeyatChek.VagozarShodeh;
            }
            if (eventName == "Vosool")
            {
                this.AkharinVazeyatChek = VazeyatChek.VosoolShodeh;
            }
            if (eventName == "Odat")
            {
                this.AkharinVazeyatChek = VazeyatChek.OdatShodeh;
            }
            if (eventName == "Bargasht")
            {
                this.AkharinVazeyatChek = VazeyatChek.BargashtShodeh;
            }
            if (eventName == "VosoolMostaghim")
            {
                // VosoolMostaghim lands on NaghdShodeh, not VosoolShodeh.
                this.AkharinVazeyatChek = VazeyatChek.NaghdShodeh;
            }
            if (eventName == "Esterdad")
            {
                this.AkharinVazeyatChek = VazeyatChek.MostaradShodeh;
            }
            if (eventName == "Kharj")
            {
                this.AkharinVazeyatChek = VazeyatChek.KharjShodeh;
            }
            if (eventName == "Tahvil")
            {
                this.AkharinVazeyatChek = VazeyatChek.TahvilShodeh;
            }
            CallEventBusiness(eventName);
        }

        /// <summary>
        /// Only these six events have a transaction type; Kharj and Tahvil have none.
        /// </summary>
        public override Dictionary<String, Type> EventsRelatedEntity
        {
            get
            {
                // A fresh dictionary is built on every read, so changes a caller makes to it do
                // not carry over to later reads.
                Dictionary<String, Type> eventsRelatedEntity = new Dictionary<string, Type>();
                eventsRelatedEntity.Add("Vagozari", typeof(VagozariTransaction));
                eventsRelatedEntity.Add("Vosool", typeof(VosoolTransaction));
                eventsRelatedEntity.Add("Odat", typeof(OdatTransaction));
                eventsRelatedEntity.Add("Bargasht", typeof(BargashtTransaction));
                eventsRelatedEntity.Add("VosoolMostaghim", typeof(VosoolMostaghimTransaction));
                eventsRelatedEntity.Add("Esterdad", typeof(EsterdadTransaction));
                return eventsRelatedEntity;
            }
        }

        public override void Validate()
        {
            // Re-runs the checks for the seven members whose setters validate, in declaration
            // order, then the base validation. This covers members never assigned, whose setters
            // therefore never ran.
            Validate_Enum("NoeChek", this.NoeChek);
            Validate_Entity("Bank", this.Bank);
            Validate_String("CodeShobeh", CodeShobeh);
            Validate_String("SharhChek", SharhChek);
            Validate_Decimal("Mablagh", Mablagh);
            Validate_String("ShomarehMadrak", ShomarehMadrak);
            Validate_DateTime("Tarikh", Tarikh);
            base.Validate();
        }

        protected virtual void CreateSanadMali(string eventName, TarafHesab tarafMoghabel)
        {
            // Loads every HesabMoein once and passes that list on. Only VosoolMostaghim produces
            // an entry; the other seven cases, and any unknown name, do nothing.
            List<HesabMoein> hesabMoeins = ForooshgahContext.HesabMoein.ToList();
            switch (eventName)
            {
                case "Vagozari":
                    break;
                case "Vosool":
                    break;
                case "Odat":
                    break;
                case "Bargasht":
                    break;
                case "VosoolMostaghim":
                    // Debit HesabMoein ID 2 against this check's MahalChek and credit HesabMoein
                    // ID 4 against tarafMoghabel, both for Mablagh. SingleOrDefault yields null
                    // when no HesabMoein has the given ID, and that null is passed on.
                    CreateSpecificSanadMali(hesabMoeins.SingleOrDefault(m => m.ID == 2), this.MahalChek, hesabMoeins.SingleOrDefault(m => m.ID == 4), tarafMoghabel, this.Mablagh, hesabMoeins);
                    break;
                case "Esterdad":
                    break;
                case "Kharj":
                    break;
                case "Tahvil":
                    break;
            }

        }

        /// <summary>
        /// Builds a two-line list: one debit (IsBedehkar true) and one credit, each for the same
        /// mablagh, so the pair balances. A mablagh of 500 gives a debit of 500 and a credit of
        /// 500. The list and the full HesabMoein list go to CreateSpecificSanadMali on a new
        /// SanadMali.
        /// </summary>
        private void CreateSpecificSanadMali(HesabMoein moeinBedehkar, TarafHesab markazBedehkar, HesabMoein moeinBestankar, TarafHesab markazBestankar, decimal mablagh, List<HesabMoein> hesabMoeins)
        {
            EList<DaryaftPardakhtForSanadMali> daryaftPardakhtForSanadMali = new EList<DaryaftPardakhtForSanadMali>(false);

            DaryaftPardakhtForSanadMali daryaftPardakhtBedehkar = new DaryaftPardakhtForSanadMali();
            daryaftPardakhtBedehkar.IsBedehkar = true;
            daryaftPardakhtBedehkar.Moein = moeinBedehkar;
            daryaftPardakhtBedehkar.Markaz = markazBedehkar;
            daryaftPardakhtBedehkar.Mablagh = mablagh;
            daryaftPardakhtForSanadMali.Add(daryaftPardakhtBedehkar);

            DaryaftPardakhtForSanadMali daryaftPardakhtBestankar = new DaryaftPardakhtForSanadMali();
            daryaftPardakhtBestankar.IsBedehkar = false;
            daryaftPardakhtBestankar.Moein = moeinBestankar;
            daryaftPardakhtBestankar.Markaz = markazBestankar;
            daryaftPardakhtBestankar.Mablagh = mablagh;
            daryaftPardakhtForSanadMali.Add(daryaftPardakhtBestankar);

            SanadMali sanadMali = new SanadMali();
            sanadMali.CreateSpecificSanadMali(daryaftPardakhtForSanadMali, hesabMoeins);
        }

        [FetchPath]
        public static List<String> GetFetchPath()
        {
            // A new list is built on each call and holds only "Bank"; MahalChek, SaderKonandehChek
            // and ShomarehHesabChek are not listed.
            List<string> path = new List<string>();
            path.Add("Bank");
            return path;
        }
    }
}
