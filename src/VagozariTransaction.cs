/*
 * Defines the VagozariTransaction entity, which records a Chek being placed into a HesabBanki on
 * TarikhVagozari. Setters validate their input, keep the foreign keys in step with the navigations
 * and raise change notifications. The constructor seeds the date from DefaultDate. AfterConfirm
 * sets the Chek's MahalChek, its status and its status date, and reports the Chek as changed. When
 * automatic SanadMali generation is on and MercuryContext.Persistence is true, it also builds a
 * two-line entry for the cheque amount.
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
    
    [EntityInfo(Name = "VagozariTransaction")]
    public class VagozariTransaction : EntityObject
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
        private DateTime? _TarikhVagozari;
        [EntityPropertyInfo(Name = "TarikhVagozari")]
        [Required]
        public virtual DateTime? TarikhVagozari {
            get {
                return _TarikhVagozari;
            }
            set {
                object __OldValue = _TarikhVagozari;
                _TarikhVagozari = value;
                // The date is validated on every assignment, and Validate checks it again.
                Validate_DateTime("TarikhVagozari", TarikhVagozari);
                OnPropertyChanged("TarikhVagozari", __OldValue, value);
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
                // Runs after the foreign key sync, so validation sees the new account and its ID
                // together.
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
        
        public virtual bool TarikhVagozariAvailable {
            get {
                return TarikhVagozari != null;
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
        public VagozariTransaction() : base() {
        // The assignment goes through the TarikhVagozari setter, so the default date is validated
        // and announced like any other value.
        if (DefaultDate != null)
        {
        	TarikhVagozari = DefaultDate;
        }
        }
        #endregion
        
        #region Methods

        public override void OnPropertyChanged(string name)
        {
            base.OnPropertyChanged(name);
            // When this notification names Chek and a Chek is set, its MahalChek takes the current
            // HesabBanki. If HesabBanki is set later, AfterConfirm copies it again.
            if (name == "Chek" && Chek != null)
            {
                Chek.MahalChek = HesabBanki;
            }
        }
        public override void Validate()
        {
            #region Null and Not Empty
            Validate_DateTime("TarikhVagozari", TarikhVagozari);
            Validate_Entity("HesabBanki", this.HesabBanki);
            #endregion
            base.Validate();
        }
        public override void AfterConfirm()
        {
            base.AfterConfirm();
            // The Chek's fields are all updated before OnRelatedEntityChanged, so the notification
            // carries the new place, status and date.
            Chek.MahalChek = HesabBanki;
            Chek.AkharinVazeyatChek = VazeyatChek.VagozarShodeh;
            Chek.TarikhAkharinVazeyatChek = MercuryContext.CurrentDate;
            OnRelatedEntityChanged(Chek);
            // The setting is compared with true, so a null setting skips journal generation in the
            // same way false does.
            if (ForooshgahContext.OmoomiSettings.SanadMaliAutomatic == true)
            {
                if (MercuryContext.Persistence)
                {
                    // The ledger accounts are loaded once, both for the lookups below and for
                    // CreateSpecificSanadMali.
                    List<HesabMoein> HMs = ForooshgahContext.HesabMoein.ToList();
                    EList<DaryaftPardakhtForSanadMali> DaryaftPardakhtForSanadMalis = new EList<DaryaftPardakhtForSanadMali>(false);
                    // The debit line uses account ID 5 against MahalChek, and the credit line uses
                    // account ID 4 against SaderKonandehChek. SingleOrDefault leaves Moein null if
                    // no account has that ID.
                    DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                    {
                        IsBedehkar = true,
                        Moein = HMs.SingleOrDefault(m => m.ID == 5),
                        Markaz = Chek.MahalChek,
                        Mablagh = Chek.Mablagh
                    });
                    // Both lines carry Chek.Mablagh, so they balance. A Mablagh of 1000 gives one
                    // debit of 1000 and one credit of 1000.
                    DaryaftPardakhtForSanadMalis.Add(new DaryaftPardakhtForSanadMali
                    {
                        IsBedehkar = false,
                        Moein = HMs.SingleOrDefault(m => m.ID == 4),
                        Markaz = Chek.SaderKonandehChek,
                        Mablagh = Chek.Mablagh
                    });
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
