/*
 * Records a dated transaction on a single Chek. On confirmation it only signals through
 * OnRelatedEntityChanged that the Chek changed, and posts no voucher. TarikhVosoolMostaghim is
 * seeded from DefaultDate, validated on every assignment and checked again in Validate. The Chek
 * setter keeps ChekID in step unless EntityObject.ForeignKeyInsertUpdate is set.
 */
namespace Forooshgah
{
    using Commons.Foundation;
    using Commons.Reactive;
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="VosoolMostaghimTransaction")]
    public class VosoolMostaghimTransaction : EntityObject
    {
        private int _ID;
        private DateTime? _TarikhVosoolMostaghim;
        private Chek _Chek;
        /// <summary>
        /// 
        /// </summary>
        public override void AfterConfirm()
        {
            // Only the related-entity notification runs here; this override does not invoke
            // base.AfterConfirm.
            OnRelatedEntityChanged(Chek);
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="ID", Identifier=true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get{ return _ID;}
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="TarikhVosoolMostaghim")]
        [Required()]
        public virtual DateTime? TarikhVosoolMostaghim
        {
            get{ return _TarikhVosoolMostaghim;}
            set
            {
                var oldValue = _TarikhVosoolMostaghim;
                _TarikhVosoolMostaghim = value;
                // Validation follows the store and comes before the notification, so listeners see
                // the value with its validation result already recorded.
                Validate_DateTime("TarikhVosoolMostaghim", TarikhVosoolMostaghim);
                OnPropertyChanged("TarikhVosoolMostaghim", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="Chek", ManyToOneColumns="ChekID")]
        public virtual Chek Chek
        {
            get{ return _Chek;}
            set
            {
                var oldValue = _Chek;
                _Chek = value;
                // When ForeignKeyInsertUpdate is false, assigning a Chek with ID 8 sets ChekID to
                // 8 and null clears it; when it is true, ChekID keeps its value.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                    if(_Chek != null) ChekID = _Chek.ID;
                    else ChekID = null;
                }
                OnPropertyChanged("Chek", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="ChekID", IsForeignKeyProperty=true)]
        public virtual int? ChekID{get; set;}
        /// <summary>
        /// 
        /// </summary>
        public virtual bool TarikhVosoolMostaghimAvailable
        {
            get{ return TarikhVosoolMostaghim.HasValue;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool ChekAvailable
        {
            get{ return Chek != null;}
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Identifier
        {
            get
            {
                // Before the database assigns the identity, ID is 0 and this returns "0".
                return ID.ToString();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public VosoolMostaghimTransaction()
        {
            // A null DefaultDate leaves the date unassigned, so the setter's check does not run
            // and the first check happens in Validate.
            if (DefaultDate != null)
            {
                TarikhVosoolMostaghim = DefaultDate;
            }

        }
        /// <summary>
        /// 
        /// </summary>
        public override void Validate()
        {
            // Repeats the setter's date check before base.Validate, so a date that was never
            // assigned is also checked.
            Validate_DateTime("TarikhVosoolMostaghim", TarikhVosoolMostaghim);
            base.Validate();
        }
    }
}
