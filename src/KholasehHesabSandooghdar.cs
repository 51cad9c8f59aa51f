/*
 * Holds one KholasehHesabSandooghdar row: several decimal amounts, a count, a NoeSanad value and a
 * reference to a SanadHesabSandooghdar. Setters store the value and pass the old and new value to
 * OnPropertyChanged. Setting Sanad also updates SanadID unless ForeignKeyInsertUpdate is set.
 * OnvanNoeSanad serves as the title, through IsTitleProperty and the Title override. It is also
 * the only property copied into a sister entity, which is reached through a typed wrapper over
 * SisterEntity.
 */
using System;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "KholasehHesabSandooghdar")]
    public class KholasehHesabSandooghdar : EntityObject
    {
        #region EntityProperties

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set { var oldValue = this._ID; this._ID = value; OnPropertyChanged("ID", oldValue, value); }
        }

        /// <summary>
        /// Backing field for the title text, read by both OnvanNoeSanad and Title.
        /// </summary>
        private string _OnvanNoeSanad;
        [EntityPropertyInfo(Name = "OnvanNoeSanad", IsTitleProperty = true)]
        public virtual string OnvanNoeSanad
        {
            get { return _OnvanNoeSanad; }
            // After the notification, the new value is also written to the sister entity when
            // SisterEntity is set; with SisterEntity null, only this instance changes. No other
            // property in this class is mirrored this way.
            set { var oldValue = this._OnvanNoeSanad; this._OnvanNoeSanad = value; OnPropertyChanged("OnvanNoeSanad", oldValue, value); if (this.SisterEntity != null) this.KholasehHesabSandooghdarSisterEntity.OnvanNoeSanad = value; }
        }
        public virtual bool OnvanNoeSanadAvailable
        {
            get
            {
                return this.OnvanNoeSanad != null;
            }
        }

        private Nullable<NoeSanad> _NoeSanad;
        [EntityPropertyInfo(Name = "NoeSanad")]
        public virtual Nullable<NoeSanad> NoeSanad
        {
            get { return _NoeSanad; }
            set { var oldValue = this._NoeSanad; this._NoeSanad = value; OnPropertyChanged("NoeSanad", oldValue, value); }
        }
        /// <summary>
        /// Compares with null, which for a nullable enum is the same test as HasValue.
        /// </summary>
        public virtual bool NoeSanadAvailable
        {
            get
            {
                return this.NoeSanad != null;
            }
        }

        private int _Tedad;
        [EntityPropertyInfo(Name = "Tedad")]
        public virtual int Tedad
        {
            get { return _Tedad; }
            set { var oldValue = this._Tedad; this._Tedad = value; OnPropertyChanged("Tedad", oldValue, value); }
        }
        /// <summary>
        /// Int and decimal flags compare with the type default, so 0 reads as unavailable. Any
        /// nonzero value, negatives included, is available.
        /// </summary>
        public virtual bool TedadAvailable
        {
            get
            {
                return this.Tedad != default(int);
            }
        }

        private decimal _SarJam;
        [EntityPropertyInfo(Name = "SarJam")]
        public virtual decimal SarJam
        {
            get { return _SarJam; }
            set { var oldValue = this._SarJam; this._SarJam = value; OnPropertyChanged("SarJam", oldValue, value); }
        }
        /// <summary>
        /// Decimal equality ignores scale, so a SarJam of 0.00m is still equal to default(decimal)
        /// and reports false.
        /// </summary>
        public virtual bool SarJamAvailable
        {
            get
            {
                return this.SarJam != default(decimal);
            }
        }

        private decimal _MablaghTasvieh;
        [EntityPropertyInfo(Name = "MablaghTasvieh")]
        public virtual decimal MablaghTasvieh
        {
            get { return _MablaghTasvieh; }
            set { var oldValue = this._MablaghTasvieh; this._MablaghTasvieh = value; OnPropertyChanged("MablaghTasvieh", oldValue, value); }
        }
        public virtual bool MablaghTasviehAvailable
        {
            get
            {
                return this.MablaghTasvieh != default(decimal);
            }
        }

        private decimal _Mandeh;
        [EntityPropertyInfo(Name = "Mandeh")]
        public virtual decimal Mandeh
        {
            get { return _Mandeh; }
            set { var oldValue = this._Mandeh; this._Mandeh = value; OnPropertyChanged("Mandeh", oldValue, value); }
        }
        /// <summary>
        /// For example, a Mandeh of -150 gives MandehAvailable true, while 0 gives false.
        /// </summary>
        public virtual bool MandehAvailable
        {
            get
            {
                return this.Mandeh != default(decimal);
            }
        }

        /// <summary>
        /// Each amount is stored on its own; nothing in this class checks that the amounts add up
        /// to SarJam, MablaghTasvieh or Mandeh.
        /// </summary>
        private decimal _MablaghNaghd;
        [EntityPropertyInfo(Name = "MablaghNaghd")]
        public virtual decimal MablaghNaghd
        {
            get { return _MablaghNaghd; }
            set { var oldValue = this._MablaghNaghd; this._MablaghNaghd = value; OnPropertyChanged("MablaghNaghd", oldValue, value); }
        }
        public virtual bool MablaghNaghdAvailable
        {
            get
            {
                return this.MablaghNaghd != default(decimal);
            }
        }

        private decimal _MablaghChek;
        [EntityPropertyInfo(Name = "MablaghChek")]
        public virtual decimal MablaghChek
        {
            get { return _MablaghChek; }
            set { var oldValue = this._MablaghChek; this._MablaghChek = value; OnPropertyChanged("MablaghChek", oldValue, value); }
        }
        public virtual bool MablaghChekAvailable
        {
            get
            {
                return this.MablaghChek != default(decimal);
            }
        }

        private decimal _MablaghVariz;
        [EntityPropertyInfo(Name = "MablaghVariz")]
        public virtual decimal MablaghVariz
        {
            get { return _MablaghVariz; }
            set { var oldValue = this._MablaghVariz; this._MablaghVariz = value; OnPropertyChanged("MablaghVariz", oldValue, value); }
        }
        public virtual bool MablaghVarizAvailable
        {
            get
            {
                return this.MablaghVariz != default(decimal);
            }
        }

        private decimal _MablaghKart;
        [EntityPropertyInfo(Name = "MablaghKart")]
        public virtual decimal MablaghKart
        {
            get { return _MablaghKart; }
            set { var oldValue = this._MablaghKart; this._MablaghKart = value; OnPropertyChanged("MablaghKart", oldValue, value); }
        }
        public virtual bool MablaghKartAvailable
        {
            get
            {
                return this.MablaghKart != default(decimal);
            }
        }

        private decimal _MablaghTakhfifNaghdi;
        [EntityPropertyInfo(Name = "MablaghTakhfifNaghdi")]
        public virtual decimal MablaghTakhfifNaghdi
        {
            get { return _MablaghTakhfifNaghdi; }
            set { var oldValue = this._MablaghTakhfifNaghdi; this._MablaghTakhfifNaghdi = value; OnPropertyChanged("MablaghTakhfifNaghdi", oldValue, value); }
        }
        public virtual bool MablaghTakhfifNaghdiAvailable
        {
            get
            {
                return this.MablaghTakhfifNaghdi != default(decimal);
            }
        }

        /// <summary>
        /// Unlike HesabBanki in KartKhan, Sanad carries no Required attribute and its setter makes
        /// no Validate_Entity call, so a null reference is accepted.
        /// </summary>
        private SanadHesabSandooghdar _Sanad;
        [EntityPropertyInfo(Name = "Sanad", ManyToOneColumns = "SanadID")]
        public virtual SanadHesabSandooghdar Sanad
        {
            get { return _Sanad; }
            set
            {
                var oldValue = this._Sanad;
                this._Sanad = value;

                // The same key sync as HesabBanki in KartKhan: a Sanad whose ID is 12 sets SanadID
                // to 12 and null clears it. When ForeignKeyInsertUpdate is true, SanadID is left
                // untouched.
                if (!ForeignKeyInsertUpdate)
                {
                    if (this._Sanad != null)
                        this.SanadID = this._Sanad.ID;
                    else
                        this.SanadID = default(Nullable<int>);

                }

                OnPropertyChanged("Sanad", oldValue, value);
            }
        }

        /// <summary>
        /// Auto-property with no notification; assigning it directly does not change Sanad.
        /// </summary>
        [EntityPropertyInfo(Name = "SanadID", IsForeignKeyProperty = true)]
        public virtual Nullable<int> SanadID { get; set; }
        /// <summary>
        /// Tests the reference only, so it stays false when SanadID has a value but Sanad is null.
        /// </summary>
        public virtual bool SanadAvailable
        {
            get
            {
                return this.Sanad != null;
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public KholasehHesabSandooghdar()
            : base()
        {
        }

        #endregion



        #region PublicProperties

        /// <summary>
        /// Returns OnvanNoeSanad unchanged, so Title is null whenever OnvanNoeSanadAvailable is
        /// false.
        /// </summary>
        public override string Title
        {
            get { return this.OnvanNoeSanad; }
        }

        public override string Identifier
        {
            get { return this.ID.ToString(); }
        }

        /// <summary>
        /// Typed view over SisterEntity. The getter uses an explicit cast: it returns null when
        /// SisterEntity is null and throws InvalidCastException when SisterEntity holds an object
        /// of another type. The setter stores any KholasehHesabSandooghdar, null included.
        /// </summary>
        public virtual KholasehHesabSandooghdar KholasehHesabSandooghdarSisterEntity
        {
            get { return (KholasehHesabSandooghdar)this.SisterEntity; }
            set { this.SisterEntity = value; }
        }

        #endregion
    }//end of KholasehHesabSandooghdar
}//end of Forooshgah
