/*
 * Records a dated transaction on a Chek, linked to a TarafHesab, and on confirmation posts a
 * two-row financial voucher for the cheque amount. AfterConfirm picks the account pair from the
 * Chek's IsDaryafti value and hands the rows to SanadMali.CreateSpecificSanadMali, which builds,
 * dates and saves the voucher itself. TarikhEsterdad is validated whenever it is assigned and
 * again in Validate. The reference setters keep their ID columns in step unless
 * EntityObject.ForeignKeyInsertUpdate is set.
 */
namespace Forooshgah
{
    using Commons.Foundation;
    using Commons.Reactive;
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="EsterdadTransaction")]
    public class EsterdadTransaction : EntityObject
    {
        private int _ID;
        private DateTime? _TarikhEsterdad;
        private TarafHesab _TarafMoghabel;
        private Chek _Chek;
        /// <summary>
        /// 
        /// </summary>
        public override void AfterConfirm()
        {
            base.AfterConfirm();
            // The accounts are loaded into memory once, so the lookups below do not query again.
            // SingleOrDefault yields null when no account has the ID and throws if two share it.
            var moeinha = ForooshgahContext.HesabMoein.ToList();
            var daryaftPardakhtHa = new EList<DaryaftPardakhtForSanadMali>(false);
            // Any value other than true takes the else branch. Both branches add one debit row
            // (IsBedehkar true) and one credit row for the same Chek.Mablagh, so the voucher
            // balances: a Chek of 500 gives a debit of 500 and a credit of 500.
            if(Chek.IsDaryafti == true)
            {
                var daryaftPardakht = new DaryaftPardakhtForSanadMali
                {
                    IsBedehkar = true,
                    Moein = moeinha.SingleOrDefault(m=>m.ID == 7),
                    Mablagh = Chek.Mablagh
                };
                daryaftPardakhtHa.Add(daryaftPardakht);
                var daryaftPardakht1 = new DaryaftPardakhtForSanadMali
                {
                    IsBedehkar = false,
                    Moein = moeinha.SingleOrDefault(m=>m.ID == 4),
                    Mablagh = Chek.Mablagh
                };
                daryaftPardakhtHa.Add(daryaftPardakht1);
            }
            else
            {
                // In this branch only the debit row carries a Markaz, taken from
                // Chek.ShomarehHesabChek.
                var daryaftPardakht = new DaryaftPardakhtForSanadMali
                {
                    IsBedehkar = true,
                    Moein = moeinha.SingleOrDefault(m=>m.ID == 1),
                    Markaz = Chek.ShomarehHesabChek,
                    Mablagh = Chek.Mablagh
                };
                daryaftPardakhtHa.Add(daryaftPardakht);
                var daryaftPardakht1 = new DaryaftPardakhtForSanadMali
                {
                    IsBedehkar = false,
                    Moein = moeinha.SingleOrDefault(m=>m.ID == 10),
                    Mablagh = Chek.Mablagh
                };
                daryaftPardakhtHa.Add(daryaftPardakht1);
            }
            // This instance serves only as the receiver of the call. CreateSpecificSanadMali
            // creates a separate SanadMali, dates it with MercuryContext.CurrentDate and saves it,
            // and it saves nothing when the list is empty.
            var sanadMali = new SanadMali();
            sanadMali.CreateSpecificSanadMali(daryaftPardakhtHa, moeinha);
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
        [EntityPropertyInfo(Name="TarikhEsterdad")]
        [Required()]
        public virtual DateTime? TarikhEsterdad
        {
            get{ return _TarikhEsterdad;}
            set
            {
                var oldValue = _TarikhEsterdad;
                _TarikhEsterdad = value;
                // Validation runs after the field is stored and before the change notification, so
                // listeners see the value with its validation result already recorded.
                Validate_DateTime("TarikhEsterdad", TarikhEsterdad);
                OnPropertyChanged("TarikhEsterdad", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="TarafMoghabel", ManyToOneColumns="TarafMoghabelID")]
        public virtual TarafHesab TarafMoghabel
        {
            get{ return _TarafMoghabel;}
            set
            {
                var oldValue = _TarafMoghabel;
                _TarafMoghabel = value;
                // With ForeignKeyInsertUpdate false, TarafMoghabelID follows the reference and
                // null clears it; with it true, the ID is kept as it was.
                if(!EntityObject.ForeignKeyInsertUpdate)
                {
                    if(_TarafMoghabel != null) TarafMoghabelID = _TarafMoghabel.ID;
                    else TarafMoghabelID = null;
                }
                OnPropertyChanged("TarafMoghabel", oldValue, value);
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
        [EntityPropertyInfo(Name="TarafMoghabelID", IsForeignKeyProperty=true)]
        public virtual int? TarafMoghabelID{get; set;}

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="ChekID", IsForeignKeyProperty=true)]
        public virtual int? ChekID{get; set;}
        /// <summary>
        /// 
        /// </summary>
        public virtual bool TarikhEsterdadAvailable
        {
            get{ return TarikhEsterdad.HasValue;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool TarafMoghabelAvailable
        {
            get{ return TarafMoghabel != null;}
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
                // ID is database-generated, so before the first save this returns "0".
                return ID.ToString();
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public EsterdadTransaction()
        {
            // With a null DefaultDate the property is never assigned, so the setter's check never
            // runs; Validate repeats the check for that case.
            if (DefaultDate != null)
            {
                TarikhEsterdad = DefaultDate;
            }

        }
        /// <summary>
        /// 
        /// </summary>
        public override void Validate()
        {
            // The date check runs before base.Validate, which covers a TarikhEsterdad that was
            // never assigned.
            Validate_DateTime("TarikhEsterdad", TarikhEsterdad);
            base.Validate();
        }
    }
}
