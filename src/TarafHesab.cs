/*
 * Defines the TarafHesab entity, which the Mercury framework maps through EntityObject using
 * joined-subclass inheritance. Each mapped setter stores the new value and then raises
 * OnPropertyChanged with the old and new values. Many-to-one setters also copy the related
 * entity's ID into the matching foreign key property, unless ForeignKeyInsertUpdate is set. Mandeh
 * and BedehiEtebari are not stored: each read queries ForooshgahContext over the active DorehMali
 * up to the current date, for this ID and the current Shobeh. AfterConfirm, which runs only while
 * ForooshgahContext.Rahandazi is true, carries MandehAvvalDoreh and IsBedehkarAvvalDoreh into this
 * party's AvvalDorehTarafHesab record, updating it or creating one.
 */
namespace Forooshgah
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Mercury.Json;
    using Mercury.Framework;
    using Commons.Foundation;
    using Commons.Reactive;
    using Commons.Database;

    /// <summary>
    /// Joined-subclass mapping lets derived types add their own columns. PartialTitle checks for
    /// one of them, TarafHesabBirooni.
    /// </summary>
    [EntityInfo(Name = "TarafHesab", System = "LayerC", InheritanceModel = InheritanceModel.JoinedSubclass)]
    public class TarafHesab : EntityObject
    {

        #region Properties

        #region Key
        private int _ID;
        /// <summary>
        /// The database assigns this identity value. PartialTitle and the Is... flags below all
        /// read ID, and PartialTitle treats 0 as an entity that has none yet.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // The old value is boxed before the field is overwritten so that OnPropertyChanged
                // receives both the before and after values.
                object __OldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", __OldValue, value);
            }
        }

        #endregion

        #region Mapped Property

        private string _Nam;
        [EntityPropertyInfo(Name = "Nam", IsTitleProperty = true)]
        public virtual string Nam
        {
            get
            {
                return _Nam;
            }
            set
            {
                object __OldValue = _Nam;
                _Nam = value;
                OnPropertyChanged("Nam", __OldValue, value);
                // The name is mirrored onto the sister entity through TarafHesabSisterEntity,
                // which casts SisterEntity to TarafHesab. Assigning that sister's Nam runs its own
                // setter in turn.
                if (SisterEntity != null)
                    TarafHesabSisterEntity.Nam = value;
            }
        }

        private string _NamKhanevadegi;
        [EntityPropertyInfo(Name = "NamKhanevadegi")]
        public virtual string NamKhanevadegi
        {
            get
            {
                return _NamKhanevadegi;
            }
            set
            {
                object __OldValue = _NamKhanevadegi;
                _NamKhanevadegi = value;
                OnPropertyChanged("NamKhanevadegi", __OldValue, value);
            }
        }

        private int _Code;
        [EntityPropertyInfo(Name = "Code")]
        public virtual int Code
        {
            get
            {
                return _Code;
            }
            set
            {
                object __OldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", __OldValue, value);
            }
        }

        /// <summary>
        /// Faal is set both in the field initializer and in the DefaultValue attribute, so a new
        /// instance starts as Faal and VazeyatAvailable is true without any assignment.
        /// </summary>
        private Vazeyat? _Vazeyat = Forooshgah.Vazeyat.Faal;
        [EntityPropertyInfo(Name = "Vazeyat")]
        [Required, DefaultValue(Forooshgah.Vazeyat.Faal)]
        public virtual Vazeyat? Vazeyat
        {
            get
            {
                return _Vazeyat;
            }
            set
            {
                object __OldValue = _Vazeyat;
                _Vazeyat = value;
                // Validation runs after the field is written, so it checks the incoming value, and
                // it runs before listeners are notified.
                Validate_Enum("Vazeyat", this.Vazeyat);
                OnPropertyChanged("Vazeyat", __OldValue, value);
            }
        }

        private Keshvar _Keshvar;
        [EntityPropertyInfo(Name = "Keshvar", ManyToOneColumns = "KeshvarID")]
        public virtual Keshvar Keshvar
        {
            get
            {
                return _Keshvar;
            }
            set
            {
                object __OldValue = _Keshvar;
                _Keshvar = value;
                // While ForeignKeyInsertUpdate is false, KeshvarID follows the navigation: setting
                // a Keshvar with ID 7 sets KeshvarID to 7, and setting null clears it. While it is
                // true, KeshvarID is left as it was.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Keshvar != null)
                        KeshvarID = _Keshvar.ID;
                    else
                        KeshvarID = null;
                }
                OnPropertyChanged("Keshvar", __OldValue, value);
            }
        }

        private Shahr _Shahr;
        [EntityPropertyInfo(Name = "Shahr", ManyToOneColumns = "ShahrID")]
        public virtual Shahr Shahr
        {
            get
            {
                return _Shahr;
            }
            set
            {
                object __OldValue = _Shahr;
                _Shahr = value;
                // Keeps ShahrID in step with Shahr under the same ForeignKeyInsertUpdate rule as
                // Keshvar.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Shahr != null)
                        ShahrID = _Shahr.ID;
                    else
                        ShahrID = null;
                }
                OnPropertyChanged("Shahr", __OldValue, value);
            }
        }

        private string _Adress;
        [EntityPropertyInfo(Name = "Adress")]
        public virtual string Adress
        {
            get
            {
                return _Adress;
            }
            set
            {
                object __OldValue = _Adress;
                _Adress = value;
                OnPropertyChanged("Adress", __OldValue, value);
            }
        }

        private string _CodePosti;
        [EntityPropertyInfo(Name = "CodePosti")]
        public virtual string CodePosti
        {
            get
            {
                return _CodePosti;
            }
            set
            {
                object __OldValue = _CodePosti;
                _CodePosti = value;
                OnPropertyChanged("CodePosti", __OldValue, value);
            }
        }

        private string _PishShomareh;
        [EntityPropertyInfo(Name = "PishShomareh")]
        public virtual string PishShomareh
        {
            get
            {
                return _PishShomareh;
            }
            set
            {
                object __OldValue = _PishShomareh;
                _PishShomareh = value;
                OnPropertyChanged("PishShomareh", __OldValue, value);
            }
        }

        private string _Telephone;
        [EntityPropertyInfo(Name = "Telephone")]
        public virtual string Telephone
        {
            get
            {
                return _Telephone;
            }
            set
            {
                object __OldValue = _Telephone;
                _Telephone = value;
                OnPropertyChanged("Telephone", __OldValue, value);
            }
        }

        private string _TelephoneHamrah;
        [EntityPropertyInfo(Name = "TelephoneHamrah")]
        public virtual string TelephoneHamrah
        {
            get
            {
                return _TelephoneHamrah;
            }
            set
            {
                object __OldValue = _TelephoneHamrah;
                _TelephoneHamrah = value;
                OnPropertyChanged("TelephoneHamrah", __OldValue, value);
            }
        }

        private string _PostElectronic;
        [EntityPropertyInfo(Name = "PostElectronic")]
        public virtual string PostElectronic
        {
            get
            {
                return _PostElectronic;
            }
            set
            {
                object __OldValue = _PostElectronic;
                _PostElectronic = value;
                OnPropertyChanged("PostElectronic", __OldValue, value);
            }
        }

        /// <summary>
        /// Unlike the mapped properties, Type has no EntityPropertyInfo and raises no change
        /// notification.
        /// </summary>
        public virtual string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the opening amount without a sign. AfterConfirm stores it as positive or negative
        /// according to IsBedehkarAvvalDoreh.
        /// </summary>
        private decimal _MandehAvvalDoreh;
        [EntityPropertyInfo(Name = "MandehAvvalDoreh")]
        public virtual decimal MandehAvvalDoreh
        {
            get
            {
                return _MandehAvvalDoreh;
            }
            set
            {
                object __OldValue = _MandehAvvalDoreh;
                _MandehAvvalDoreh = value;
                OnPropertyChanged("MandehAvvalDoreh", __OldValue, value);
            }
        }

        private bool? _IsBedehkarAvvalDoreh;
        [EntityPropertyInfo(Name = "IsBedehkarAvvalDoreh")]
        public virtual bool? IsBedehkarAvvalDoreh
        {
            get
            {
                return _IsBedehkarAvvalDoreh;
            }
            set
            {
                object __OldValue = _IsBedehkarAvvalDoreh;
                _IsBedehkarAvvalDoreh = value;
                OnPropertyChanged("IsBedehkarAvvalDoreh", __OldValue, value);
            }
        }

        [NotMapped]
        public virtual decimal Mandeh
        {
            get
            {
                // The range runs from TarikhShoro of the first active DorehMali to
                // MercuryContext.CurrentDate. The result is scoped to this ID and the current
                // ShobehJari, and it is recomputed on every read.
                KholasehMoroorGardeshMaliTarafHesab M = new KholasehMoroorGardeshMaliTarafHesab();
                M = ForooshgahContext.KholasehMoroorGardeshMaliTarafHesabEntekhabShodeh(
                    ForooshgahContext.DorehMaliFaal.FirstOrDefault().TarikhShoro.Value,
                    MercuryContext.CurrentDate.Value,
                    ID,
                    ForooshgahContext.ShobehUserSettings.ShobehJari);
                // If no summary row comes back for this party, the balance is reported as 0.
                if (M == null)
                    return 0;
                // The row is evicted from ForooshgahContext before its MandehTajamoeiPayanDoreh is
                // returned.
                ForooshgahContext.EvictEntity(M);
                return M.MandehTajamoeiPayanDoreh;
            }
        }

        [NotMapped]
        public virtual decimal BedehiEtebari
        {
            get
            {
                // Uses the same period, ID and branch as Mandeh, but reads MoshtarianEtebari
                // instead.
                List<MoshtarianEtebari> MEs = ForooshgahContext.MoshtarianEtebari(
                    ForooshgahContext.DorehMaliFaal.FirstOrDefault().TarikhShoro.Value,
                    MercuryContext.CurrentDate.Value,
                    ID,
                    ForooshgahContext.ShobehUserSettings.ShobehJari);
                // A null or empty result gives 0. Otherwise the first row's EtebariTasviehNashodeh
                // is returned, after the whole list has been evicted.
                if (MEs == null || MEs.Count == 0)
                    return 0;
                ForooshgahContext.EvictEntity(MEs);
                return MEs.FirstOrDefault().EtebariTasviehNashodeh;
            }
        }

        private string _CodeEshterak;
        [EntityPropertyInfo(Name = "CodeEshterak")]
        public virtual string CodeEshterak
        {
            get
            {
                return _CodeEshterak;
            }
            set
            {
                object __OldValue = _CodeEshterak;
                _CodeEshterak = value;
                OnPropertyChanged("CodeEshterak", __OldValue, value);
            }
        }

        private string _Doornegar;
        [EntityPropertyInfo(Name = "Doornegar")]
        public virtual string Doornegar
        {
            get
            {
                return _Doornegar;
            }
            set
            {
                object __OldValue = _Doornegar;
                _Doornegar = value;
                OnPropertyChanged("Doornegar", __OldValue, value);
            }
        }

        private bool? _Sarparast;
        [EntityPropertyInfo(Name = "Sarparast")]
        public virtual bool? Sarparast
        {
            get
            {
                return _Sarparast;
            }
            set
            {
                object __OldValue = _Sarparast;
                _Sarparast = value;
                OnPropertyChanged("Sarparast", __OldValue, value);
            }
        }

        private GoroohTarafHesab _Gorooh;
        [EntityPropertyInfo(Name = "Gorooh", ManyToOneColumns = "GoroohID")]
        public virtual GoroohTarafHesab Gorooh
        {
            get
            {
                return _Gorooh;
            }
            set
            {
                object __OldValue = _Gorooh;
                _Gorooh = value;
                // Keeps GoroohID in step with Gorooh under the same ForeignKeyInsertUpdate rule as
                // Keshvar.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Gorooh != null)
                        GoroohID = _Gorooh.ID;
                    else
                        GoroohID = null;
                }
                OnPropertyChanged("Gorooh", __OldValue, value);
            }
        }

        private int _Markaz;
        [EntityPropertyInfo(Name = "Markaz")]
        public virtual int Markaz
        {
            get
            {
                return _Markaz;
            }
            set
            {
                object __OldValue = _Markaz;
                _Markaz = value;
                OnPropertyChanged("Markaz", __OldValue, value);
            }
        }

        #endregion

        #region Foreign Key Property
        [EntityPropertyInfo(Name = "KeshvarID", IsForeignKeyProperty = true)]
        public virtual int? KeshvarID
        {
            get;
            set;
        }
        [EntityPropertyInfo(Name = "ShahrID", IsForeignKeyProperty = true)]
        public virtual int? ShahrID
        {
            get;
            set;
        }
        [EntityPropertyInfo(Name = "GoroohID", IsForeignKeyProperty = true)]
        public virtual int? GoroohID
        {
            get;
            set;
        }
        #endregion

        #region Property Available
        public virtual bool NamAvailable
        {
            get
            {
                return Nam != null;
            }
        }
        public virtual bool NamKhanevadegiAvailable
        {
            get
            {
                return NamKhanevadegi != null;
            }
        }
        /// <summary>
        /// For the value-type fields Code, MandehAvvalDoreh and Markaz, availability means
        /// non-zero, so a stored 0 counts as not available.
        /// </summary>
        public virtual bool CodeAvailable
        {
            get
            {
                return Code != 0;
            }
        }
        public virtual bool VazeyatAvailable
        {
            get
            {
                return this.Vazeyat != null;
            }
        }
        public virtual bool KeshvarAvailable
        {
            get
            {
                return this.Keshvar != null;
            }
        }
        public virtual bool ShahrAvailable
        {
            get
            {
                return this.Shahr != null;
            }
        }
        public virtual bool AdressAvailable
        {
            get
            {
                return Adress != null;
            }
        }
        public virtual bool CodePostiAvailable
        {
            get
            {
                return CodePosti != null;
            }
        }
        public virtual bool PishShomarehAvailable
        {
            get
            {
                return PishShomareh != null;
            }
        }
        public virtual bool TelephoneAvailable
        {
            get
            {
                return Telephone != null;
            }
        }
        public virtual bool TelephoneHamrahAvailable
        {
            get
            {
                return TelephoneHamrah != null;
            }
        }
        public virtual bool PostElectronicAvailable
        {
            get
            {
                return PostElectronic != null;
            }
        }
        /// <summary>
        /// Always returns true. IsMotefaregheh is read first, so its getter still runs.
        /// </summary>
        public virtual bool IsMotefareghehAvailable
        {
            get
            {
                var Temp = IsMotefaregheh;
                return true;
            }
        }
        public virtual bool IsSandooghMarkaziAvailable
        {
            get
            {
                var Temp = IsSandooghMarkazi;
                return true;
            }
        }
        public virtual bool IsSarparastAvailable
        {
            get
            {
                var Temp = IsSarparast;
                return true;
            }
        }
        /// <summary>
        /// Reports false for a 0 opening amount. AfterConfirm uses the same 0 test before creating
        /// an AvvalDorehTarafHesab.
        /// </summary>
        public virtual bool MandehAvvalDorehAvailable
        {
            get
            {
                return MandehAvvalDoreh != 0;
            }
        }
        public virtual bool IsBedehkarAvvalDorehAvailable
        {
            get
            {
                return IsBedehkarAvvalDoreh != null;
            }
        }
        public virtual bool CodeEshterakAvailable
        {
            get
            {
                return CodeEshterak != null;
            }
        }
        public virtual bool DoornegarAvailable
        {
            get
            {
                return Doornegar != null;
            }
        }
        public virtual bool SarparastAvailable
        {
            get
            {
                return Sarparast != null;
            }
        }
        public virtual bool GoroohAvailable
        {
            get
            {
                return Gorooh != null;
            }
        }
        public virtual bool MarkazAvailable
        {
            get
            {
                return Markaz != 0;
            }
        }
        #endregion

        #region Non-Mapped Property

        #region Override
        /// <summary>
        /// Returns Nam, which matches Nam being marked IsTitleProperty.
        /// </summary>
        public override string Title
        {
            get
            {
                return Nam;
            }
        }
        public virtual TarafHesab TarafHesabSisterEntity
        {
            get
            {
                return (TarafHesab)SisterEntity;
            }
            set
            {
                SisterEntity = value;
            }
        }
        public override string PartialTitle
        {
		    get
            {
		    // For a saved entity the title is the two names joined by a space and trimmed. For
		    // example, Nam "X" with a null NamKhanevadegi gives "X " and then "X", because
		    // concatenating null adds nothing.
		    if (ID != 0)
                    return (Nam + " " + NamKhanevadegi).Trim();
                else
                {
                    // For an unsaved entity the title starts from the runtime type name, localized
                    // through the resource named "<TypeName>Localization".
                    string NoeFaaliyatStr = LocalizationExtensions.LocalizeForType(this.GetType().Name + "Localization", this.GetType().Name, null);
                    TarafHesabBirooni THB = this as TarafHesabBirooni;
                    // A TarafHesabBirooni replaces that text with its localized NoeFaaliyat value.
                    // Both branches then append a fixed suffix.
                    if (THB != null)
                        NoeFaaliyatStr = LocalizationExtensions.LocalizeForType(typeof(NoeFaaliyat).Name + "Localization", THB.NoeFaaliyat.ToString(), null);
                    return NoeFaaliyatStr + " جدید";
                }
            }
        }

        public override string Identifier
        {
            get
            {
                return ID.ToString();
            }
        }
        #endregion

        public virtual bool IsMotefaregheh
        {
            get
            {
                // True only for IDs 1, 2 and 99999.
                if (ID == 1 || ID == 2 || ID == 99999)
                    return true;
                return false;
            }
        }

        public virtual bool IsSandooghMarkazi
        {
            get
            {
                // True only for ID 3.
                if (ID == 3)
                    return true;
                return false;
            }
        }

        public virtual bool IsSarparast
        {
            get
            {
                // True for ID 4, or when Sarparast is true. A null or false Sarparast on any other
                // ID gives false.
                if (ID == 4 || Sarparast == true)
                    return true;
                return false;
            }
        }

        #endregion
        #endregion
        public TarafHesab()
            : base()
        { }


        /// <summary>
        /// Vazeyat is nullable, so it is checked again here, before the base validation runs.
        /// </summary>
        public override void Validate()
        {
            #region Null and Not Empty
            Validate_Enum("Vazeyat", this.Vazeyat);
            #endregion
            base.Validate();
        }
        public override void AfterConfirm()
        {
            // The base confirmation runs first. The opening-balance sync below happens only while
            // Rahandazi is true.
            base.AfterConfirm();
            if (!ForooshgahContext.Rahandazi)
                return;
            // Looks up this party's opening record by TarafHesabID. Because SingleOrDefault is
            // used, two or more matching records make this throw.
            AvvalDorehTarafHesab avvalDoreh = ForooshgahContext.AvvalDorehTarafHesabWithoutFetch.SingleOrDefault(avDoreh => avDoreh.TarafHesabID == ID);
            if (avvalDoreh != null)
            {
                // Rewrites the record when the amount differs, or when the party is not marked debtor
                // but the stored amount is positive. For example, with MandehAvvalDoreh 500, a
                // debtor gets Mablagh 500 and a creditor gets -500.
                if (MandehAvvalDoreh != avvalDoreh.Mablagh || (IsBedehkarAvvalDoreh != true && avvalDoreh.Mablagh > 0))
                {
                    avvalDoreh.Mablagh = IsBedehkarAvvalDoreh == true ? MandehAvvalDoreh : -MandehAvvalDoreh;
                    // The record is saved only when it was rewritten.
                    avvalDoreh.Save();
                }
            }
            else
            {
                // With no existing record and a 0 amount, nothing is created.
                if (MandehAvvalDoreh != 0)
                {
                    DorehMali DorehMaliFaal = ForooshgahContext.DorehMaliFaal.FirstOrDefault();
                    // The active DorehMali is passed for both period arguments, together with this
                    // party.
                    AvvalDorehTarafHesab.CreatingAvvalDorehTarafHesab(DorehMaliFaal, DorehMaliFaal, this);
                }
            }
        }

    }
}
