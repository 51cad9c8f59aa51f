/*
 * Entity classes map rows of database views and tables through data-annotation and EntityInfo
 * attributes, and each property setter saves the old value, stores the new one and raises
 * OnPropertyChanged with both. Setters of many-to-one references also keep the matching nullable
 * ID property in step unless ForeignKeyInsertUpdate is set, and some setters copy their value onto
 * the entity held in SisterEntity. The Available properties report whether a value is set,
 * treating null and zero as unset. Static methods on AvvalDorehHesabBanki and AvvalDorehKala build
 * records for a new DorehMali and call Confirm on each one. ValidationException passes a format
 * string and its arguments to BusinessException.
 */
using System;
using System.Linq;
using Jetbrains.Annotations;
using NHibernate;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Mercury.Framework;
using Mercury.Framework.Server;
using Mercury.Database;
using Commons.Foundation;
using Commons.Collections;
using Commons.Tree;
using Commons.Reactive;
using Commons.Database;

namespace Forooshgah
{
    /// <summary>
    /// Both the data-annotations Table attribute and the EntityInfo View point at KolAsnadView.
    /// ShomarehSanad is the title property, and it is the only setter in this class that copies its
    /// value to the sister entity.
    /// </summary>
    [Table("KolAsnadView")]
    [EntityInfo(Name = "KolAsnad", View = "KolAsnadView")]
    public class KolAsnad : EntityObject
    {
        private int _ID;
        /// <summary>
        /// ID is the identifier property. The DatabaseGenerated Identity attribute marks it as a
        /// value the database produces on insert, not one that callers assign.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // The previous value is captured before the field changes so OnPropertyChanged can
                // report both values. The field is written before the call, so handlers that read
                // ID already see the new value.
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        private string _NoeSanad;
        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual string NoeSanad
        {
            get { return _NoeSanad; }
            set
            {
                var oldValue = _NoeSanad;
                _NoeSanad = value;
                OnPropertyChanged("NoeSanad", oldValue, value);
            }
        }
        private int _ShomarehSanad;
        [EntityPropertyInfo(Name = "ShomarehSanad", IsTitleProperty = true)]
        public virtual int ShomarehSanad
        {
            get { return _ShomarehSanad; }
            set
            {
                var oldValue = _ShomarehSanad;
                _ShomarehSanad = value;
                OnPropertyChanged("ShomarehSanad", oldValue, value);
                // After the change event, the number is also written through the sister entity's
                // own setter, so the sister raises its own event too. Without the null check, the
                // cast property would return null and the assignment would throw a
                // NullReferenceException.
                if(SisterEntity != null) this.KolAsnadSisterEntity.ShomarehSanad = value;
            }
        }
        private DateTime? _Tarikh;
        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual DateTime? Tarikh
        {
            get { return _Tarikh; }
            set
            {
                var oldValue = _Tarikh;
                _Tarikh = value;
                OnPropertyChanged("Tarikh", oldValue, value);
            }
        }

        /// <summary>
        /// A NoeSanad is available when it is not null, and a Tarikh when it has a value. A
        /// ShomarehSanad is available only when it is non-zero, so a document number of 0 reads as
        /// not set.
        /// </summary>
        public virtual bool NoeSanadAvailable { get { return NoeSanad != null; } }
        public virtual bool ShomarehSanadAvailable { get { return ShomarehSanad != 0; } }
        public virtual bool TarikhAvailable { get { return Tarikh.HasValue; } }

        /// <summary>
        /// The title is the document number as text, so a ShomarehSanad of 125 gives "125".
        /// </summary>
        public override string Title { get { return ShomarehSanad.ToString(); } }
        /// <summary>
        /// This is a typed view over the base SisterEntity slot. The getter is a direct cast, so it
        /// throws InvalidCastException if the slot holds a non-null entity of another type. The
        /// setter writes to the same slot.
        /// </summary>
        public virtual KolAsnad KolAsnadSisterEntity { get { return (KolAsnad)this.SisterEntity; } set { this.SisterEntity = value; } }
        public override string Identifier { get { return ID.ToString(); } }
        public KolAsnad()
        {
            // When EntityObject.DefaultDate is set, each new instance starts with that date;
            // otherwise Tarikh stays null. Because the assignment goes through the property, a
            // change event is raised during construction.
            if (EntityObject.DefaultDate.HasValue) {
                this.Tarikh = EntityObject.DefaultDate;
            }
        }
    }


    /// <summary>
    /// This class is read from its view. It holds a TarafHesab reference together with amounts and
    /// two forms of the date, and only the TarafHesab setter passes its value on to a sister
    /// entity.
    /// </summary>
    [Table("TarafHesabBedehkarBestankarSanadView")]
    [EntityInfo(Name = "TarafHesabBedehkarBestankarSanad", View = "TarafHesabBedehkarBestankarSanadView")]
    public class TarafHesabBedehkarBestankarSanad : EntityObject
    {
        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        private TarafHesab _TarafHesab;
        [EntityPropertyInfo(Name = "TarafHesab", ManyToOneColumns = "TarafHesabID", IsTitleProperty = true)]
        public virtual TarafHesab TarafHesab
        {
            get { return _TarafHesab; }
            set
            {
                var oldValue = _TarafHesab;
                _TarafHesab = value;
                // Unless ForeignKeyInsertUpdate is set, TarafHesabID follows the reference: a
                // TarafHesab with ID 9 sets it to 9, and null clears it to null. When the flag is
                // set, TarafHesabID keeps whatever value it had, so the two can differ.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_TarafHesab != null) this.TarafHesabID = _TarafHesab.ID;
                    else this.TarafHesabID = null;
                }
                OnPropertyChanged("TarafHesab", oldValue, value);
                // Only TarafHesab is copied to the sister. The sister's own setter then syncs its
                // TarafHesabID and raises its own event. Changes to the other properties stay on
                // this instance.
                if(SisterEntity != null) this.TarafHesabBedehkarBestankarSanadSisterEntity.TarafHesab = value;
            }
        }
        /// <summary>
        /// Here NoeSanad is a nullable value of the NoeSanad type rather than a string as on
        /// KolAsnad. NoeSanadAvailable therefore tests it against null.
        /// </summary>
        private NoeSanad? _NoeSanad;
        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual NoeSanad? NoeSanad
        {
            get { return _NoeSanad; }
            set
            {
                var oldValue = _NoeSanad;
                _NoeSanad = value;
                OnPropertyChanged("NoeSanad", oldValue, value);
            }
        }
        private string _OnvanNoeSanad;
        [EntityPropertyInfo(Name = "OnvanNoeSanad")]
        public virtual string OnvanNoeSanad
        {
            get { return _OnvanNoeSanad; }
            set
            {
                var oldValue = _OnvanNoeSanad;
                _OnvanNoeSanad = value;
                OnPropertyChanged("OnvanNoeSanad", oldValue, value);
            }
        }
        private int _ShomarehSanad;
        [EntityPropertyInfo(Name = "ShomarehSanad")]
        public virtual int ShomarehSanad
        {
            get { return _ShomarehSanad; }
            set
            {
                var oldValue = _ShomarehSanad;
                _ShomarehSanad = value;
                OnPropertyChanged("ShomarehSanad", oldValue, value);
            }
        }
        private DateTime? _Tarikh;
        [EntityPropertyInfo(Name = "Tarikh")]
        public virtual DateTime? Tarikh
        {
            get { return _Tarikh; }
            set
            {
                var oldValue = _Tarikh;
                _Tarikh = value;
                OnPropertyChanged("Tarikh", oldValue, value);
            }
        }
        /// <summary>
        /// TarikhShamsi is stored on its own. Nothing here derives it from Tarikh, so setting one
        /// leaves the other unchanged.
        /// </summary>
        private string _TarikhShamsi;
        [EntityPropertyInfo(Name = "TarikhShamsi")]
        public virtual string TarikhShamsi
        {
            get { return _TarikhShamsi; }
            set
            {
                var oldValue = _TarikhShamsi;
                _TarikhShamsi = value;
                OnPropertyChanged("TarikhShamsi", oldValue, value);
            }
        }
        private int _Bedehkar;
        [EntityPropertyInfo(Name = "Bedehkar")]
        public virtual int Bedehkar
        {
            get { return _Bedehkar; }
            set
            {
                var oldValue = _Bedehkar;
                _Bedehkar = value;
                OnPropertyChanged("Bedehkar", oldValue, value);
            }
        }
        private int _Bestankar;
        [EntityPropertyInfo(Name = "Bestankar")]
        public virtual int Bestankar
        {
            get { return _Bestankar; }
            set
            {
                var oldValue = _Bestankar;
                _Bestankar = value;
                OnPropertyChanged("Bestankar", oldValue, value);
            }
        }
        private int _MandehFactor;
        /// <summary>
        /// The property is named MandehFactor but maps to the Mandeh column through both the
        /// EntityPropertyInfo Column value and the [Column] attribute. Any query written against
        /// the column must use Mandeh.
        /// </summary>
        [EntityPropertyInfo(Name = "MandehFactor", Column = "Mandeh")]
        [Column("Mandeh")]
        public virtual int MandehFactor
        {
            get { return _MandehFactor; }
            set
            {
                // Nothing in this class computes MandehFactor from Bedehkar and Bestankar; each of
                // the three is set independently.
                var oldValue = _MandehFactor;
                _MandehFactor = value;
                OnPropertyChanged("MandehFactor", oldValue, value);
            }
        }
        /// <summary>
        /// DorehMaliID and ShobehID are plain integers with no navigation property or foreign-key
        /// flag, and their Available checks treat 0 as unset.
        /// </summary>
        private int _DorehMaliID;
        [EntityPropertyInfo(Name = "DorehMaliID")]
        public virtual int DorehMaliID
        {
            get { return _DorehMaliID; }
            set
            {
                var oldValue = _DorehMaliID;
                _DorehMaliID = value;
                OnPropertyChanged("DorehMaliID", oldValue, value);
            }
        }
        private int _ShobehID;
        [EntityPropertyInfo(Name = "ShobehID")]
        public virtual int ShobehID
        {
            get { return _ShobehID; }
            set
            {
                var oldValue = _ShobehID;
                _ShobehID = value;
                OnPropertyChanged("ShobehID", oldValue, value);
            }
        }
        /// <summary>
        /// The TarafHesab setter writes this value. Assigning it directly does not load or replace
        /// the TarafHesab reference.
        /// </summary>
        [EntityPropertyInfo(Name = "TarafHesabID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> TarafHesabID { get; set; }

        public virtual bool TarafHesabAvailable { get { return TarafHesab != null; } }
        public virtual bool NoeSanadAvailable { get { return NoeSanad != null; } }
        public virtual bool OnvanNoeSanadAvailable { get { return OnvanNoeSanad != null; } }
        public virtual bool ShomarehSanadAvailable { get { return ShomarehSanad != 0; } }
        public virtual bool TarikhAvailable { get { return Tarikh.HasValue; } }
        public virtual bool TarikhShamsiAvailable { get { return TarikhShamsi != null; } }
        /// <summary>
        /// For example, a row with Bedehkar 0 and Bestankar 500 reports BedehkarAvailable false and
        /// BestankarAvailable true.
        /// </summary>
        public virtual bool BedehkarAvailable { get { return Bedehkar != 0; } }
        public virtual bool BestankarAvailable { get { return Bestankar != 0; } }
        public virtual bool MandehFactorAvailable { get { return MandehFactor != 0; } }
        public virtual bool DorehMaliIDAvailable { get { return DorehMaliID != 0; } }
        public virtual bool ShobehIDAvailable { get { return ShobehID != 0; } }

        /// <summary>
        /// The null-conditional operator makes Title null, rather than throwing, when no TarafHesab
        /// is set.
        /// </summary>
        public override string Title { get { return TarafHesab?.ToString(); } }
        public virtual TarafHesabBedehkarBestankarSanad TarafHesabBedehkarBestankarSanadSisterEntity { get { return (TarafHesabBedehkarBestankarSanad)this.SisterEntity; } set { this.SisterEntity = value; } }
        public override string Identifier { get { return ID.ToString(); } }
        public TarafHesabBedehkarBestankarSanad()
        {
            // This is the same DefaultDate initialisation as in KolAsnad: Tarikh starts with that
            // date only when DefaultDate has a value.
            if (EntityObject.DefaultDate.HasValue) {
                this.Tarikh = EntityObject.DefaultDate;
            }
        }
    }


    /// <summary>
    /// TarafHesabKala has two many-to-one references. Only TarafHesab is copied to the sister
    /// entity, and there is no constructor, so no default date is applied.
    /// </summary>
    [Table("TarafHesabKalaView")]
    [EntityInfo(Name = "TarafHesabKala", View = "TarafHesabKalaView")]
    public class TarafHesabKala : EntityObject
    {
        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        private TarafHesab _TarafHesab;
        [EntityPropertyInfo(Name = "TarafHesab", ManyToOneColumns = "TarafHesabID", IsTitleProperty = true)]
        public virtual TarafHesab TarafHesab
        {
            get { return _TarafHesab; }
            set
            {
                var oldValue = _TarafHesab;
                _TarafHesab = value;
                // This keeps TarafHesabID in step with the reference in the same way as the other
                // many-to-one setters, and it is skipped while ForeignKeyInsertUpdate is set.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_TarafHesab != null) this.TarafHesabID = _TarafHesab.ID;
                    else this.TarafHesabID = null;
                }
                OnPropertyChanged("TarafHesab", oldValue, value);
                if(SisterEntity != null) this.TarafHesabKalaSisterEntity.TarafHesab = value;
            }
        }
        private Kala _Kala;
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID")]
        public virtual Kala Kala
        {
            get { return _Kala; }
            set
            {
                var oldValue = _Kala;
                _Kala = value;
                // KalaID follows Kala unless ForeignKeyInsertUpdate is set. Unlike TarafHesab,
                // Kala is not copied to the sister, so a sister keeps its own Kala.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Kala != null) this.KalaID = _Kala.ID;
                    else this.KalaID = null;
                }
                OnPropertyChanged("Kala", oldValue, value);
            }
        }
        /// <summary>
        /// The four Jam totals are independent integers, and nothing in this class derives one from
        /// another.
        /// </summary>
        private int _JamMeghdarForoosh;
        [EntityPropertyInfo(Name = "JamMeghdarForoosh")]
        public virtual int JamMeghdarForoosh
        {
            get { return _JamMeghdarForoosh; }
            set
            {
                var oldValue = _JamMeghdarForoosh;
                _JamMeghdarForoosh = value;
                OnPropertyChanged("JamMeghdarForoosh", oldValue, value);
            }
        }
        private int _JamMeghdarKharid;
        [EntityPropertyInfo(Name = "JamMeghdarKharid")]
        public virtual int JamMeghdarKharid
        {
            get { return _JamMeghdarKharid; }
            set
            {
                var oldValue = _JamMeghdarKharid;
                _JamMeghdarKharid = value;
                OnPropertyChanged("JamMeghdarKharid", oldValue, value);
            }
        }
        private int _JamForoosh;
        [EntityPropertyInfo(Name = "JamForoosh")]
        public virtual int JamForoosh
        {
            get { return _JamForoosh; }
            set
            {
                var oldValue = _JamForoosh;
                _JamForoosh = value;
                OnPropertyChanged("JamForoosh", oldValue, value);
            }
        }
        private int _JamKharid;
        [EntityPropertyInfo(Name = "JamKharid")]
        public virtual int JamKharid
        {
            get { return _JamKharid; }
            set
            {
                var oldValue = _JamKharid;
                _JamKharid = value;
                OnPropertyChanged("JamKharid", oldValue, value);
            }
        }
        /// <summary>
        /// Each ID is an auto-property that only its navigation setter keeps in step. Setting an ID
        /// by itself does not touch the related object.
        /// </summary>
        [EntityPropertyInfo(Name = "TarafHesabID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> TarafHesabID { get; set; }
        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> KalaID { get; set; }

        public virtual bool TarafHesabAvailable { get { return TarafHesab != null; } }
        public virtual bool KalaAvailable { get { return Kala != null; } }
        public virtual bool JamMeghdarForooshAvailable { get { return JamMeghdarForoosh != 0; } }
        public virtual bool JamMeghdarKharidAvailable { get { return JamMeghdarKharid != 0; } }
        public virtual bool JamForooshAvailable { get { return JamForoosh != 0; } }
        public virtual bool JamKharidAvailable { get { return JamKharid != 0; } }

        public override string Title { get { return TarafHesab?.ToString(); } }
        public virtual TarafHesabKala TarafHesabKalaSisterEntity { get { return (TarafHesabKala)this.SisterEntity; } set { this.SisterEntity = value; } }
        public override string Identifier { get { return ID.ToString(); } }
    }

    
    /// <summary>
    /// The data-annotations Table attribute names VoroodiKhoroojiKala, while EntityInfo names
    /// VoroodiKhoroojiKalaView, so the two mappings point at different objects. Kala is the title
    /// property and the only value copied to the sister.
    /// </summary>
    [Table("VoroodiKhoroojiKala")]
    [EntityInfo(Name = "VoroodiKhoroojiKala", View = "VoroodiKhoroojiKalaView")]
    public class VoroodiKhoroojiKala : EntityObject
    {
        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
        private Kala _Kala;
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID", IsTitleProperty = true)]
        public virtual Kala Kala
        {
            get { return _Kala; }
            set
            {
                var oldValue = _Kala;
                _Kala = value;
                // KalaID follows Kala, for example 31 for a Kala with ID 31 or null when Kala is
                // cleared, unless ForeignKeyInsertUpdate is set.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Kala != null) this.KalaID = _Kala.ID;
                    else this.KalaID = null;
                }
                OnPropertyChanged("Kala", oldValue, value);
                if(SisterEntity != null) this.VoroodiKhoroojiKalaSisterEntity.Kala = value;
            }
        }
        private GoroohKala _GoroohKala;
        [EntityPropertyInfo(Name = "GoroohKala", ManyToOneColumns = "GoroohKalaID")]
        public virtual GoroohKala GoroohKala
        {
            get { return _GoroohKala; }
            set
            {
                var oldValue = _GoroohKala;
                _GoroohKala = value;
                // GoroohKalaID is kept in step with GoroohKala in the same way. GoroohKala is not
                // copied to the sister entity.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_GoroohKala != null) this.GoroohKalaID = _GoroohKala.ID;
                    else this.GoroohKalaID = null;
                }
                OnPropertyChanged("GoroohKala", oldValue, value);
            }
        }
        private int _Voroodi;
        [EntityPropertyInfo(Name = "Voroodi")]
        public virtual int Voroodi
        {
            get { return _Voroodi; }
            set
            {
                var oldValue = _Voroodi;
                _Voroodi = value;
                OnPropertyChanged("Voroodi", oldValue, value);
            }
        }
        private int _Khorooji;
        [EntityPropertyInfo(Name = "Khorooji")]
        public virtual int Khorooji
        {
            get { return _Khorooji; }
            set
            {
                var oldValue = _Khorooji;
                _Khorooji = value;
                OnPropertyChanged("Khorooji", oldValue, value);
            }
        }
        /// <summary>
        /// Mojoodi is stored, not computed. Setting Voroodi to 10 and Khorooji to 4 leaves Mojoodi
        /// at whatever it already held.
        /// </summary>
        private int _Mojoodi;
        [EntityPropertyInfo(Name = "Mojoodi")]
        public virtual int Mojoodi
        {
            get { return _Mojoodi; }
            set
            {
                var oldValue = _Mojoodi;
                _Mojoodi = value;
                OnPropertyChanged("Mojoodi", oldValue, value);
            }
        }
        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> KalaID { get; set; }
        [EntityPropertyInfo(Name = "GoroohKalaID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> GoroohKalaID { get; set; }

        public virtual bool KalaAvailable { get { return Kala != null; } }
        public virtual bool GoroohKalaAvailable { get { return GoroohKala != null; } }
        public virtual bool VoroodiAvailable { get { return Voroodi != 0; } }
        public virtual bool KhoroojiAvailable { get { return Khorooji != 0; } }
        public virtual bool MojoodiAvailable { get { return Mojoodi != 0; } }

        /// <summary>
        /// The title comes from Kala's ToString and is null when no Kala is set.
        /// </summary>
        public override string Title { get { return Kala?.ToString(); } }
        public virtual VoroodiKhoroojiKala VoroodiKhoroojiKalaSisterEntity { get { return (VoroodiKhoroojiKala)this.SisterEntity; } set { this.SisterEntity = value; } }
        public override string Identifier { get { return ID.ToString(); } }
    }

    public class ValidationException : BusinessException
    {
        /// <summary>
        /// The StringFormatMethod annotation lets JetBrains analyzers treat format as a composite
        /// format string and flag placeholders that do not match args. The base class receives both
        /// values unchanged.
        /// </summary>
        [StringFormatMethod("format")]
        public ValidationException(string format, params  object[] args)
            : base(format, args) { }
    }

    /// <summary>
    /// This class has EntityInfo but no Table attribute or view name. It links a HesabBanki to a
    /// DorehMali with a decimal Mablagh, and its static method creates one such record for each
    /// HesabBanki.
    /// </summary>
    [EntityInfo(Name = "AvvalDorehHesabBanki")]
    public class AvvalDorehHesabBanki : EntityObject   
    {

        /// <summary>
        /// The method reads one summary list for dorehMali, then creates and confirms a record for
        /// dorehMaliJadid for every HesabBanki in ForooshgahContext. Mablagh is taken from that
        /// account's MandehTajamoeiPayanDoreh.
        /// </summary>
        public static void CreatingAvvalDorehHesabBanki(DorehMali dorehMali, DorehMali dorehMaliJadid)
        {

            // The .Value calls throw InvalidOperationException if dorehMali lacks TarikhShoro or
            // TarikhPayan. The summary is fetched once, before the loop, for ShobehJari from the
            // user settings with a null last argument, and every account is looked up in that same
            // list.
            var moroorGardeshMali = ForooshgahContext.KholasehMoroorGardeshMaliHesabBanki(dorehMali.TarikhShoro.Value, dorehMali.TarikhPayan.Value, ForooshgahContext.ShobehUserSettings.ShobehJari, null);


            // Every HesabBanki gets a record, including accounts with no row in the summary.
            ForooshgahContext.HesabBanki.ForEach(delegate (HesabBanki hesabBanki)

            {

                // FirstOrDefault returns null when the account has no summary row. If several rows
                // share the ID, only the first one is used.
                var moroorHesabBanki = moroorGardeshMali.FirstOrDefault(kholaseh => kholaseh.HesabBankiID == hesabBanki.ID);

                // For example, an account whose row has MandehTajamoeiPayanDoreh 2500000 gets
                // Mablagh 2500000, and an account with no row gets 0.
                decimal mandehAghaz = moroorHesabBanki == null ? Convert.ToDecimal(0) : moroorHesabBanki.MandehTajamoeiPayanDoreh;


                // The object initializer runs the setters in order, so HesabBankiID and
                // DorehMaliID are filled from the assigned entities' IDs unless
                // ForeignKeyInsertUpdate is set.
                var avvalDorehHesabBanki = new AvvalDorehHesabBanki()
                {
                    HesabBanki = hesabBanki,
                    DorehMali = dorehMaliJadid,
                    Mablagh = mandehAghaz
                };



                // Confirm is called inside the loop, so each account's record is confirmed before
                // the next account is processed.
                avvalDorehHesabBanki.Confirm();
            });

        }


        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        private HesabBanki _HesabBanki;
        [EntityPropertyInfo(Name = "HesabBanki", ManyToOneColumns = "HesabBankiID")]
        public virtual HesabBanki HesabBanki
        {
            get { return this._HesabBanki; }
            set
            {
                var oldValue = _HesabBanki;
                _HesabBanki = value;
                // Without braces, the else binds to the inner if. When ForeignKeyInsertUpdate is
                // true, neither branch runs and HesabBankiID keeps its value.
                if (!ForeignKeyInsertUpdate)
                    if (_HesabBanki != null)
                        HesabBankiID = _HesabBanki.ID;
                    else
                        HesabBankiID = null;
                OnPropertyChanged("HesabBanki", oldValue, value);
            }
        }

        private DorehMali _DorehMali;
        [EntityPropertyInfo(Name = "DorehMali", ManyToOneColumns = "DorehMaliID")]
        public virtual DorehMali DorehMali
        {
            get { return this._DorehMali; }
            set
            {
                var oldValue = _DorehMali;
                _DorehMali = value;
                if (!ForeignKeyInsertUpdate)
                    if (_DorehMali != null)
                        DorehMaliID = _DorehMali.ID;
                    else
                        DorehMaliID = null;
                OnPropertyChanged("DorehMali", oldValue, value);
            }
        }

        private decimal _Mablagh;
        [EntityPropertyInfo(Name = "Mablagh")]
        public virtual decimal Mablagh
        {
            get { return _Mablagh; }
            set
            {
                object oldValue = _Mablagh;
                _Mablagh = value;
                OnPropertyChanged("Mablagh", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "HesabBankiID", IsForeignKeyProperty = true)]
        public virtual int? HesabBankiID { get; set; }
        [EntityPropertyInfo(Name = "DorehMaliID", IsForeignKeyProperty = true)]
        public virtual int? DorehMaliID { get; set; }


        public virtual bool HesabBankiAvailable { get { return HesabBanki != null; } }
        public virtual bool DorehMaliAvailable { get { return DorehMali != null; } }
        /// <summary>
        /// A Mablagh of 0 reports not available, which includes accounts that received 0 because
        /// they had no summary row.
        /// </summary>
        public virtual bool MablaghAvailable { get { return Mablagh != 0; } }

        public override string Identifier { get { return ID.ToString(); } }

    }

    /// <summary>
    /// AvvalDorehKala links a Kala to a DorehMali with a decimal Meghdar and Gheymat. Records are
    /// created one per call through the static method.
    /// </summary>
    [EntityInfo(Name = "AvvalDorehKala")]
    public class AvvalDorehKala : EntityObject   
    {

        /// <summary>
        /// The method passes dorehMaliJadid, selectedKala and meghdar to CreateAvvalDorehKala, so
        /// each call produces exactly one record, unlike the loop over every HesabBanki.
        /// </summary>
        public static void CreatingAvvalDorehKala(DorehMali dorehMali, DorehMali dorehMaliJadid, Kala selectedKala, decimal meghdar)
        {
            CreateAvvalDorehKala(dorehMaliJadid, selectedKala, meghdar);
        }



        private static void CreateAvvalDorehKala(DorehMali dorehMaliJadid, Kala kala, decimal meghdar)
        {
            // Gheymat is taken from kala.AkharinGheymatKharid when the record is built. For
            // example, meghdar 12 with AkharinGheymatKharid 3000 gives Meghdar 12 and Gheymat
            // 3000. A null kala throws NullReferenceException when the initializer reads
            // AkharinGheymatKharid.
            var avvalDorehKala = new AvvalDorehKala()
            {
                Kala = kala,
                DorehMali = dorehMaliJadid,
                Meghdar = meghdar,
                Gheymat = kala.AkharinGheymatKharid
            };


            // Confirm runs only after all four values are set, so the record is confirmed with its
            // IDs, quantity and price already in place.
            avvalDorehKala.Confirm();

        }

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [System.ComponentModel.DataAnnotations.Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        private Kala _Kala;
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID")]
        public virtual Kala Kala
        {
            get { return this._Kala; }
            set
            {
                var oldValue = _Kala;
                _Kala = value;
                // The else belongs to the inner if, so while ForeignKeyInsertUpdate is set, KalaID
                // is left unchanged.
                if (!ForeignKeyInsertUpdate)
                    if (_Kala != null)
                        KalaID = _Kala.ID;
                    else
                        KalaID = null;
                OnPropertyChanged("Kala", oldValue, value);
            }
        }

        private DorehMali _DorehMali;
        [EntityPropertyInfo(Name = "DorehMali", ManyToOneColumns = "DorehMaliID")]
        public virtual DorehMali DorehMali
        {
            get { return this._DorehMali; }
            set
            {
                var oldValue = _DorehMali;
                _DorehMali = value;
                if (!ForeignKeyInsertUpdate)
                    if (_DorehMali != null)
                        DorehMaliID = _DorehMali.ID;
                    else
                        DorehMaliID = null;
                OnPropertyChanged("DorehMali", oldValue, value);
            }
        }

        private decimal _Meghdar;
        [EntityPropertyInfo(Name = "Meghdar")]
        public virtual decimal Meghdar
        {
            get { return _Meghdar; }
            set
            {
                // Storing oldValue as object boxes the decimal; OnPropertyChanged still receives
                // the same old and new values as the other setters.
                object oldValue = _Meghdar;
                _Meghdar = value;
                OnPropertyChanged("Meghdar", oldValue, value);
            }
        }

        private decimal _Gheymat;
        [EntityPropertyInfo(Name = "Gheymat")]
        public virtual decimal Gheymat
        {
            get { return _Gheymat; }
            set
            {
                object oldValue = _Gheymat;
                _Gheymat = value;
                OnPropertyChanged("Gheymat", oldValue, value);
            }
        }

        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual int? KalaID { get; set; }
        [EntityPropertyInfo(Name = "DorehMaliID", IsForeignKeyProperty = true)]
        public virtual int? DorehMaliID { get; set; }


        public virtual bool KalaAvailable { get { return Kala != null; } }
        public virtual bool DorehMaliAvailable { get { return DorehMali != null; } }
        /// <summary>
        /// Zero counts as unset, so a record created with meghdar 0 or a Kala whose
        /// AkharinGheymatKharid is 0 reports MeghdarAvailable or GheymatAvailable as false.
        /// </summary>
        public virtual bool MeghdarAvailable { get { return Meghdar != 0; } }
        public virtual bool GheymatAvailable { get { return Gheymat != 0; } }

        /// <summary>
        /// Identifier is the ID as text; for example, ID 15 gives "15".
        /// </summary>
        public override string Identifier { get { return ID.ToString(); } }

    }

}
