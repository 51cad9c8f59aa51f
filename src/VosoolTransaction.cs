/*
 * Defines the VosoolTransaction entity, which records a Chek as collected into a HesabBanki on
 * TarikhVosool. Setters validate their input, keep the foreign keys in step with the navigations
 * and raise change notifications. The constructor seeds the date from DefaultDate. AfterConfirm
 * updates the Chek's place, status and status date. When automatic SanadMali generation is on and
 * MercuryContext.Persistence is true, it also builds a balanced two-line entry, choosing the
 * accounts by whether the Chek is IsDaryafti.
 */
namespace Forooshgah
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Mercury.Json;
    using Mercury.Framework;
    using Commons.Foundation;
    using Commons.Reactive;
    using Commons.Database;
    
    [EntityInfo(Name = "VosoolTransaction")]
    public class VosoolTransaction : EntityObject
    {
        
        #region Properties
        
        #region  Key
        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID {
            get {
                return _ID;
            }
            set {
                object __OldValue = _ID;
                _ID = value; 
                OnPropertyChanged("ID", __OldValue, value);
            }
        }
        #endregion
        
        #region Mapped Property
        private DateTime? _TarikhVosool;
        [EntityPropertyInfo(Name = "TarikhVosool")]
        [Required]
        public virtual DateTime? TarikhVosool {
            get {
                return _TarikhVosool;
            }
            set {
                object __OldValue = _TarikhVosool;
                _TarikhVosool = value;
                // The date is validated on every assignment, and Validate checks it again.
                Validate_DateTime("TarikhVosool", TarikhVosool);
                OnPropertyChanged("TarikhVosool", __OldValue, value);
            }
        }
        
        private HesabBanki _HesabBanki;
        [EntityPropertyInfo(Name = "HesabBanki", ManyToOneColumns = "HesabBankiID")]
        [Required]
        public virtual HesabBanki HesabBanki {
            get {
                return _HesabBanki;
            }
            set {
                object __OldValue = _HesabBanki;
                _HesabBanki = value; 
                // While ForeignKeyInsertUpdate is false, HesabBankiID follows the navigation, and
                // null clears it.
                if (!ForeignKeyInsertUpdate) {
                    if (_HesabBanki != null)
                        HesabBankiID = _HesabBanki.ID;
                    else
                        HesabBankiID = null;
                }
                Validate_Entity("HesabBanki", this.HesabBanki);
                OnPropertyChanged("HesabBanki", __OldValue, value);
            }
        }
        
        private Chek _Chek;
        [EntityPropertyInfo(Name = "Chek", ManyToOneColumns = "ChekID")]
        public virtual Chek Chek {
            get {
                return _Chek;
            }
            set {
                object __OldValue = _Chek;
                _Chek = value; 
                // Keeps ChekID in step with Chek under the same ForeignKeyInsertUpdate rule.
                if (!ForeignKeyInsertUpdate) {
                    if (_Chek != null)
                        ChekID = _Chek.ID;
                    else
                        ChekID = null;
                }
                OnPropertyChanged("Chek", __OldValue, value);
            }
        }
        #endregion
        
        #region Foreign Key Property
        [EntityPropertyInfo(Name = "HesabBankiID", IsForeignKeyProperty = true)]
        public virtual int? HesabBankiID {
            get;
            set;
        }
        [EntityPropertyInfo(Name = "ChekID", IsForeignKeyProperty = true)]
        public virtual int? ChekID {
            get;
            set;
        }
        #endregion
        
        #region Property Available
        
        public virtual bool TarikhVosoolAvailable {
            get {
                return TarikhVosool != null;
            }
        }
        
        public virtual bool HesabBankiAvailable {
            get {
                return this.HesabBanki != null;
            }
        }
        
        public virtual bool ChekAvailable {
            get {
                return this.Chek != null;
            }
        }

        #endregion

        #region Non-Mapped Property

        #region Override
        public override string Identifier {
            get {
                return ID.ToString();
            }
        }
        #endregion

        #endregion
        #endregion

        #region Constructors
        public VosoolTransaction() : base() {
        if (DefaultDate != null)
        {
        	// The assignment goes through the TarikhVosool setter, so the default date is
        	// validated and announced.
        	TarikhVosool = DefaultDate;
        }
        }
        #endregion
        
        #region Methods

        public override void Validate()
        {
            #region Null and Not Empty
            Validate_DateTime("TarikhVosool", TarikhVosool);
            Validate_Entity("HesabBanki", this.HesabBanki);
            #endregion
            base.Validate();
        }
        /// <summary>
        /// Marks the cheque as collected in this bank account and stamps the status date with the
        /// current date. Does nothing further when no cheque is set.
        /// </summary>
        public override void AfterConfirm()
        {
            base.AfterConfirm();
            if (Chek == null)
                return;
            Chek.MahalChek = HesabBanki;
            Chek.AkharinVazeyatChek = VazeyatChek.VosoolShodeh;
            Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
            // This runs after MahalChek is set, so every debit line's Markaz below is this
            // transaction's HesabBanki.
            OnRelatedEntityChanged(Chek);
            // Only a setting of exactly true builds the entry. Null or false leaves the journal
            // untouched.
            if (ForooshgahContext.OmoomiSettings.SanadMaliAutomatic == true)
            {
                if (MercuryContext.Persistence)
                {
                    // The ledger accounts are loaded once, both for the ID lookups and for
                    // CreateSpecificSanadMali.
                    List<HesabMoein> HMs = ForooshgahContext.HesabMoein.ToList();
                    EList<DaryaftPardakhtForSanadMali> DaryaftPardakhtForSanadMalis = new EList<DaryaftPardakhtForSanadMali>(false);
                    // Only IsDaryafti equal to true takes this branch. A null or false value falls
                    // through to the else branch.
                    if (Chek.IsDaryafti == true)
                    {
                        // For a Chek with IsDaryafti true, account ID 1 is debited and account ID
                        // 5 is credited. Both lines use MahalChek as Markaz and the same Mablagh.
                        DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                        {
                            IsBedehkar = true,
                            Moein = HMs.SingleOrDefault(m => m.ID == 1),
                            Markaz = Chek.MahalChek,
                            Mablagh = Chek.Mablagh
                        });
                        DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                        {
                            IsBedehkar = false,
                            Moein = HMs.SingleOrDefault(m => m.ID == 5),
                            Markaz = Chek.MahalChek,
                            Mablagh = Chek.Mablagh
                        });
                    }
                    else
                    {
                        // Otherwise account ID 9 is debited against MahalChek and account ID 1 is
                        // credited against ShomarehHesabChek. A Mablagh of 1000 gives 1000 on each
                        // side.
                        DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                        {
                            IsBedehkar = true,
                            Moein = HMs.SingleOrDefault(m => m.ID == 9),
                            Markaz = Chek.MahalChek,
                            Mablagh = Chek.Mablagh
                        });
                        DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                        {
                            IsBedehkar = false,
                            Moein = HMs.SingleOrDefault(m => m.ID == 1),
                            Markaz = Chek.ShomarehHesabChek,
                            Mablagh = Chek.Mablagh
                        });
                    }
                    // This SanadMali instance is used only to call CreateSpecificSanadMali on the
                    // two lines.
                    SanadMali Temp = new SanadMali();
                    Temp.CreateSpecificSanadMali(DaryaftPardakhtForSanadMalis, HMs);
                }
            }
        }
        #endregion
    }
}
