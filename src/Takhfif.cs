/*
 * Defines the Takhfif entity, which has a required title, a Meghdar amount with an optional
 * Darsadi flag, a required AzTarikh to TaTarikh date range and a many-to-many list of NoeForoosh.
 * Setters of required columns call the inherited Validate_* helpers right after storing the value
 * and before OnPropertyChanged, so each assignment is checked. Validate reruns those checks for
 * the whole object and then the base checks. CustomValidate applies cross-field rules: Meghdar
 * must be nonzero and at most 100 when Darsadi is true, at least one NoeForoosh must be chosen,
 * and the date range is checked against the current date and against itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    #region class Takhfif
    [EntityInfo(Name = "Takhfif")]
    public class Takhfif : EntityObject
    {
        /// <summary>
        /// Sets both ends of the range to DefaultDate when it is non-null, so a new instance starts
        /// with equal dates and passes the order check. Because the setters validate,
        /// Validate_DateTime runs for each date during construction; without a default, both dates
        /// stay null.
        /// </summary>
        public Takhfif()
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
                // Validate_String reads this.Onvan, so it must run after the field is assigned;
                // placed before the assignment, it would check the old value.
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
        /// Marked Required, but 0 is a valid decimal value, so the explicit rule rejecting 0 is in
        /// CustomValidate.
        /// </summary>
        private Decimal _Meghdar = default(Decimal);
        [EntityPropertyInfo(Name = "Meghdar")]
        [Required]
        public virtual Decimal Meghdar
        {
            get { return this._Meghdar; }
            set
            {
                var old = _Meghdar;
                this._Meghdar = value;
                this.Validate_Decimal("Meghdar", this.Meghdar);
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

        #region public IList<NoeForoosh> NoeForooshha
        /// <summary>
        /// Starts as an empty list so Count can be read without a null check. The setter replaces
        /// the list without OnPropertyChanged or validation, and callers must not assign null
        /// because NoeForooshhaAvailable and CustomValidate read Count.
        /// </summary>
        private IList<NoeForoosh> _NoeForooshha = new List<NoeForoosh>();
        /// <summary>
        /// Link rows are stored in NoeForooshTakhfif, where TakhfifID points to this entity and
        /// NoeForooshID points to each NoeForoosh.
        /// </summary>
        [EntityPropertyInfo(Name = "NoeForooshha", ManyToMany = true, RelationTable = "NoeForooshTakhfif", ManyToManyColumns = "NoeForooshID", KeyColumns = "TakhfifID")]
        [InverseProperty("NoeForooshTakhfif")]
        public virtual IList<NoeForoosh> NoeForooshha
        {
            get { return this._NoeForooshha; }
            set
            {
                this._NoeForooshha = value;
            }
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
        /// Reruns the checks the setters perform and adds a check on NoeForooshha, then calls the
        /// base validation last; Darsadi has no check here.
        /// </summary>
        public override void Validate()
        {
            Validate_String("Onvan", this.Onvan);
            Validate_Decimal("Meghdar", this.Meghdar);
            this.Validate("NoeForooshha", this.NoeForooshha);
            Validate_DateTime("AzTarikh", this.AzTarikh);
            Validate_DateTime("TaTarikh", this.TaTarikh);
            base.Validate();
        }
        #endregion

        #region public override void CustomValidate() 
        /// <summary>
        /// Base rules run first, and each rule below then sets or passes null for one named
        /// property.
        /// </summary>
        public override void CustomValidate()
        {
            base.CustomValidate();
            // Passes null instead of a message when Meghdar is nonzero; Convert.ToDecimal on a
            // decimal returns it unchanged, so this is a plain comparison with 0.
            this.SetPropertyError("Meghdar", Meghdar == Convert.ToDecimal(0) ? "مقدار نمی تواند صفر باشد" : null);
            if (Convert.ToDecimal(Meghdar) != Convert.ToDecimal(0))
            {
                // Only an explicit true enables the cap. With Darsadi true and Meghdar 150, the
                // zero check has already passed null and this sets the percent message. Exactly
                // 100 passes, and with Darsadi null or false a value of 150 is allowed.
                if (Darsadi == true && (Meghdar > 100))
                    SetPropertyError("Meghdar", "درصد نمی تواند بیشتر از 100 باشد.");
            }
            // An empty list gets the at-least-one message; a list with one or more items passes
            // null.
            this.SetPropertyError("NoeForooshha", NoeForooshha.Count == 0 ? "حداقل یکی از انواع فروش باید انتخاب شود" : null);
            // On a new discount, AzTarikh is compared by date only against
            // MercuryContext.CurrentDate, so today passes and yesterday fails. A stored discount
            // that has already started can still be edited.
            if (AzTarikh != null)
                this.SetPropertyError("AzTarikh", ID == 0 && (AzTarikh).Value.Date < MercuryContext.CurrentDate.Value.Date ? "از تاریخ نمی تواند از تاریخ روز کوچکتر باشد" : null);
            // This second check writes the AzTarikh error only when AzTarikh is after TaTarikh, so
            // the past-date message from the check before it is kept otherwise.
            if (AzTarikh != null && TaTarikh != null && (AzTarikh).Value.Date > (TaTarikh).Value.Date)
                this.SetPropertyError("AzTarikh", "از تاریخ نمی تواند از تا تاریخ بزرگتر باشد");
        }
        #endregion
    }
    #endregion
}
