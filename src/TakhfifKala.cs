/*
 * Defines the TakhfifKala entity, which ties one Kala and one Takhfif to its own title, Meghdar,
 * optional Darsadi flag, AzTarikh to TaTarikh range and many-to-many NoeForoosh list. Setting the
 * Kala or Takhfif reference also copies its ID into KalaID or TakhfifID unless the inherited
 * ForeignKeyInsertUpdate is true; the setter then validates the reference and calls
 * OnPropertyChanged. Validate checks both references, the title, the list and the dates. The rule
 * that Meghdar must be nonzero is applied only through the Validate(String) override.
 */
using System;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace Forooshgah
{
    #region class TakhfifKala
    [EntityInfo(Name = "TakhfifKala")]
    public class TakhfifKala : EntityObject
    {
        /// <summary>
        /// Seeds both dates from DefaultDate when it is non-null, each through its validating
        /// setter. Unlike Takhfif, this class does not override CustomValidate, so its own code
        /// applies no past-date or date-order check.
        /// </summary>
        public TakhfifKala()
        {
            if (DefaultDate != null)
            {
                AzTarikh = DefaultDate;
                TaTarikh = DefaultDate;
            }
        }

        #region public Int32 ID
        private Int32 _ID = default(Int32);
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        public override Int32 ID
        {
            get { return this._ID; }
            set
            {
                var old = _ID;
                this._ID = value;
                this.OnPropertyChanged("ID", old, value);
            }
        }
        #endregion

        #region public Kala Kala
        private Kala _Kala;
        /// <summary>
        /// KalaID is the key column named here, and the setter keeps it in step with this
        /// reference.
        /// </summary>
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID")]
        [Required]
        public virtual Kala Kala
        {
            get { return this._Kala; }
            set
            {
                var old = _Kala;
                this._Kala = value;
                // When ForeignKeyInsertUpdate is false, the ID is copied: a Kala with ID 42 sets
                // KalaID to 42, and null sets KalaID to null. When it is true, KalaID keeps its
                // earlier value, so the reference and the key can differ.
                if (!ForeignKeyInsertUpdate)
                    this.KalaID = (this._Kala == null) ? default(Int32?) : this._Kala.ID;
                // Runs after KalaID is synced and before OnPropertyChanged, so the key is already
                // updated when that call is made.
                this.Validate_Entity("Kala", this.Kala);
                this.OnPropertyChanged("Kala", old, value);
            }
        }
        #endregion

        #region public Takhfif Takhfif
        private Takhfif _Takhfif;
        [EntityPropertyInfo(Name = "Takhfif", ManyToOneColumns = "TakhfifID")]
        [Required]
        public virtual Takhfif Takhfif
        {
            get { return this._Takhfif; }
            set
            {
                var old = _Takhfif;
                this._Takhfif = value;
                // Uses the same sync as Kala; a Takhfif that has not been saved yet has ID 0, so
                // TakhfifID becomes 0 rather than null.
                if (!ForeignKeyInsertUpdate)
                    this.TakhfifID = (this._Takhfif == null) ? default(Int32?) : this._Takhfif.ID;
                this.Validate_Entity("Takhfif", this.Takhfif);
                this.OnPropertyChanged("Takhfif", old, value);
            }
        }
        #endregion

        #region public String Onvan
        private String _Onvan;
        [EntityPropertyInfo(Name = "Onvan")]
        [Required]
        public virtual String Onvan
        {
            get { return this._Onvan; }
            set
            {
                var old = _Onvan;
                this._Onvan = value;
                this.Validate_String("Onvan", this.Onvan);
                this.OnPropertyChanged("Onvan", old, value);
            }
        }
        #endregion

        #region public Boolean? Darsadi
        private Boolean? _Darsadi;
        [EntityPropertyInfo(Name = "Darsadi")]
        public virtual Boolean? Darsadi
        {
            get { return this._Darsadi; }
            set
            {
                var old = _Darsadi;
                this._Darsadi = value;
                this.OnPropertyChanged("Darsadi", old, value);
            }
        }
        #endregion

        #region public Decimal Meghdar
        /// <summary>
        /// Unlike Takhfif.Meghdar, this column is not Required and its setter runs no validation; a
        /// zero value is flagged only when Validate is called with "Meghdar".
        /// </summary>
        private Decimal _Meghdar = default(Decimal);
        [EntityPropertyInfo(Name = "Meghdar")]
        public virtual Decimal Meghdar
        {
            get { return this._Meghdar; }
            set
            {
                var old = _Meghdar;
                this._Meghdar = value;
                this.OnPropertyChanged("Meghdar", old, value);
            }
        }
        #endregion

        #region public DateTime? AzTarikh
        private DateTime? _AzTarikh;
        [EntityPropertyInfo(Name = "AzTarikh")]
        [Required]
        public virtual DateTime? AzTarikh
        {
            get { return this._AzTarikh; }
            set
            {
                var old = _AzTarikh;
                this._AzTarikh = value;
                this.Validate_DateTime("AzTarikh", this.AzTarikh);
                this.OnPropertyChanged("AzTarikh", old, value);
            }
        }
        #endregion

        #region public DateTime? TaTarikh
        private DateTime? _TaTarikh;
        [EntityPropertyInfo(Name = "TaTarikh")]
        [Required]
        public virtual DateTime? TaTarikh
        {
            get { return this._TaTarikh; }
            set
            {
                var old = _TaTarikh;
                this._TaTarikh = value;
                this.Validate_DateTime("TaTarikh", this.TaTarikh);
                this.OnPropertyChanged("TaTarikh", old, value);
            }
        }
        #endregion

        #region public Int32? KalaID
        /// <summary>
        /// Plain auto-properties with no notification; assigning KalaID directly does not update
        /// Kala, so the two can disagree until Kala is set again.
        /// </summary>
        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual Int32? KalaID { get; set; }
        #endregion

        #region public Int32? TakhfifID
        [EntityPropertyInfo(Name = "TakhfifID", IsForeignKeyProperty = true)]
        public virtual Int32? TakhfifID { get; set; }
        #endregion

        #region public IList<NoeForoosh> NoeForooshha
        private IList<NoeForoosh> _NoeForooshha = new List<NoeForoosh>();
        /// <summary>
        /// Link rows are stored in NoeForooshTakhfifKala, keyed by TakhfifKalaID and NoeForooshID.
        /// The list starts empty and the setter replaces it without notification, so it must not be
        /// set to null because NoeForooshhaAvailable reads Count.
        /// </summary>
        [EntityPropertyInfo(Name = "NoeForooshha", ManyToMany = true, RelationTable = "NoeForooshTakhfifKala", ManyToManyColumns = "NoeForooshID", KeyColumns = "TakhfifKalaID")]
        [InverseProperty("NoeForooshTakhfifKala")]
        public virtual IList<NoeForoosh> NoeForooshha
        {
            get { return this._NoeForooshha; }
            set
            {
                this._NoeForooshha = value;
            }
        }
        #endregion

        #region public virtual Boolean KalaAvailable
        public virtual Boolean KalaAvailable
        {
            get { return Kala != null; }
        }
        #endregion

        #region public virtual Boolean TakhfifAvailable
        public virtual Boolean TakhfifAvailable
        {
            get { return Takhfif != null; }
        }
        #endregion

        #region public virtual Boolean OnvanAvailable
        public virtual Boolean OnvanAvailable
        {
            get { return Onvan != null; }
        }
        #endregion

        #region public virtual Boolean DarsadiAvailable
        public virtual Boolean DarsadiAvailable
        {
            get { return Darsadi != null; }
        }
        #endregion

        #region public virtual Boolean MeghdarAvailable
        public virtual Boolean MeghdarAvailable
        {
            get { return Meghdar != 0; }
        }
        #endregion

        #region public virtual Boolean NoeForooshhaAvailable
        public virtual Boolean NoeForooshhaAvailable
        {
            get { return NoeForooshha.Count > 0; }
        }
        #endregion

        #region public virtual Boolean AzTarikhAvailable
        public virtual Boolean AzTarikhAvailable
        {
            get { return AzTarikh != null; }
        }
        #endregion

        #region public virtual Boolean TaTarikhAvailable
        public virtual Boolean TaTarikhAvailable
        {
            get { return TaTarikh != null; }
        }
        #endregion

        #region public override String Identifier
        public override String Identifier
        {
            get { return this.ID.ToString(); }
        }
        #endregion

        #region public override void Validate()
        /// <summary>
        /// Checks the two references before the scalar columns and calls the base validation last;
        /// Meghdar and Darsadi are not part of this pass.
        /// </summary>
        public override void Validate()
        {
            this.Validate_Entity("Kala", this.Kala);
            this.Validate_Entity("Takhfif", this.Takhfif);
            Validate_String("Onvan", this.Onvan);
            this.Validate("NoeForooshha", this.NoeForooshha);
            Validate_DateTime("AzTarikh", this.AzTarikh);
            Validate_DateTime("TaTarikh", this.TaTarikh);
            base.Validate();
        }
        #endregion

        #region public override void Validate(String property)
        /// <summary>
        /// Base validation for the named property runs first; only "Meghdar" gets an extra rule,
        /// and any other name is left to the base alone.
        /// </summary>
        public override void Validate(String property)
        {
            base.Validate(property);


            switch (property)
            {
                case "Meghdar":
                    // A Meghdar of 0 sets the literal message "Required"; any nonzero value,
                    // negative included, passes null, and no percent cap applies here.
                    this.SetPropertyError(property, (this.Meghdar == 0) ? "Required" : null);
                    break;
            }
        }
        #endregion
    }
    #endregion
}
