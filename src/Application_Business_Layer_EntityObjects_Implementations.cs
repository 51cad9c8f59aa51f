#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using Commons.Foundation;
using Commons.Reactive;
using Mercury.Framework;

namespace Forooshgah {
    
    
    /// <summary>
    /// There are no comments for AvvalDorehSandoogh in the schema.
    /// </summary>
    [global::Mercury.Framework.EntityInfoAttribute(Name="AvvalDorehSandoogh")]
    public class AvvalDorehSandoogh : global::Mercury.Framework.EntityObject {

        /// <summary>
        /// Builds the opening cash-box balance of the new fiscal period from the closing balance of
        /// the previous one. Only the employee with ID 3 is treated as the central cash box; First
        /// throws if no such row exists, so nothing is created in that case. The summary query is
        /// bounded by the old period's start and end dates, which must both have values, and by the
        /// current branch setting.
        /// </summary>
        public static void CreatingAvvalDorehSandoogh(DorehMali dorehMali, DorehMali dorehMaliJadid)
        {
            //Sandoogh MArkazi
            Karmand sandooghMarkazi = Forooshgah.ForooshgahContext.Karmand.First(karmand => (karmand.ID == 3));

            //Query for getting Mandeh
            List<KholasehMoroorGardeshMaliSandooghdar> queryList = Forooshgah.ForooshgahContext.KholasehMoroorGardeshMaliSandooghdar(dorehMali.TarikhShoro.Value, dorehMali.TarikhPayan.Value, Forooshgah.ForooshgahContext.ShobehUserSettings.ShobehJari).Where(kholaseh => kholaseh.SandooghdarID == sandooghMarkazi.ID).ToList();

            //Mandeh
            KholasehMoroorGardeshMaliSandooghdar mandeh = queryList.FirstOrDefault(kholaseh => kholaseh.SandooghdarID == sandooghMarkazi.ID);
            // A cash box with no summary row in the old period starts the new one at zero rather
            // than being skipped, so an opening record is still confirmed. Example: a cumulative
            // closing balance of 1,250,000 becomes Mablagh 1,250,000 in the new period.
            decimal mandehPayanDoreh = mandeh == null ? Convert.ToDecimal(0) : mandeh.MandehTajamoeiPayanDoreh;

            //Avvaldoreh sandoogh
            AvvalDorehSandoogh avvalDorehSandoogh = new AvvalDorehSandoogh()
            {
                Sandoogh = sandooghMarkazi,
                DorehMali = dorehMaliJadid,
                Mablagh = mandehPayanDoreh
            };
            // Nothing guards against running this twice for the same period, so each call confirms
            // another opening record.
            avvalDorehSandoogh.Confirm();
        }
        
        private int _ID;

        private TarafHesab _Sandoogh;

        private DorehMali _DorehMali;

        private decimal _Mablagh;
        /// <summary>
        /// There is no comment for ID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ID", Identifier=true)]
        [global::System.ComponentModel.DataAnnotations.Key]
        [global::System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(global::System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public override int ID {
            get {
                return this._ID;
            }
            set {
                object oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for Sandoogh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="Sandoogh", ManyToOneColumns="SandooghID")]
        public virtual TarafHesab Sandoogh {
            get {
                return this._Sandoogh;
            }
            set {
                object oldValue = this._Sandoogh;
                this._Sandoogh = value;
                // The foreign key is copied from the reference only when the global
                // ForeignKeyInsertUpdate switch is off. When it is on, the key is left as it is so
                // it is not overwritten while keys are being loaded.
                if ((EntityObject.ForeignKeyInsertUpdate == false)) {
                    if ((this._Sandoogh != null)) {
                        this.SandooghID = this._Sandoogh.ID;
                    }
                    else 
                        this.SandooghID = default(global::System.Nullable<int>);
                }
                this.OnPropertyChanged("Sandoogh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for DorehMali in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="DorehMali", ManyToOneColumns="DorehMaliID")]
        public virtual DorehMali DorehMali {
            get {
                return this._DorehMali;
            }
            set {
                object oldValue = this._DorehMali;
                this._DorehMali = value;
                if ((EntityObject.ForeignKeyInsertUpdate == false)) {
                    if ((this._DorehMali != null)) {
                        this.DorehMaliID = this._DorehMali.ID;
                    }
                    else 
                        this.DorehMaliID = default(global::System.Nullable<int>);
                }
                this.OnPropertyChanged("DorehMali", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for Mablagh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="Mablagh")]
        public virtual decimal Mablagh {
            get {
                return this._Mablagh;
            }
            set {
                object oldValue = this._Mablagh;
                this._Mablagh = value;
                this.OnPropertyChanged("Mablagh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for SandooghID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="SandooghID", IsForeignKeyProperty=true)]
        public virtual global::System.Nullable<int> SandooghID {
            get;
            set;
        }
        
        /// <summary>
        /// There is no comment for DorehMaliID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="DorehMaliID", IsForeignKeyProperty=true)]
        public virtual global::System.Nullable<int> DorehMaliID {
            get;
            set;
        }
        
        /// <summary>
        /// There is no comment for SandooghAvailable in the schema.
        /// </summary>
        public virtual bool SandooghAvailable {
            get {
                return (this.Sandoogh != null);
            }
        }
        
        /// <summary>
        /// There is no comment for DorehMaliAvailable in the schema.
        /// </summary>
        public virtual bool DorehMaliAvailable {
            get {
                return (this.DorehMali != null);
            }
        }
        
        /// <summary>
        /// There is no comment for MablaghAvailable in the schema.
        /// </summary>
        public virtual bool MablaghAvailable {
            get {
                // A zero amount reports as not available even though zero is a real opening
                // balance, for example a cash box with no activity in the old period.
                return this.Mablagh != decimal.Zero;
            }
        }
        
        public override string Identifier {
            get {
                return this.ID.ToString();
            }
        }
    }
    
    /// <summary>
    /// There are no comments for AvvalDorehTarafHesab in the schema.
    /// </summary>
    [global::Mercury.Framework.EntityInfoAttribute(Name="AvvalDorehTarafHesab")]
    public class AvvalDorehTarafHesab : global::Mercury.Framework.EntityObject {

        /// <summary>
        /// With no account given, creates one opening record for every external account; with an
        /// account given, creates a single record for that account only. Both paths attach the
        /// record to the new period, not the old one.
        /// </summary>
        public static void CreatingAvvalDorehTarafHesab(DorehMali dorehMali, DorehMali dorehMaliJadid, TarafHesab selectedTarafHesab = null)
        {

            // In this path the amount comes from the previous period's cumulative closing balance.
            // The other path never reads the summary query and uses the account's own opening
            // balance and debit flag instead.
            if (selectedTarafHesab == null)
            {
                //select from all TarafHesab
                //Query
                List<KholasehMoroorGardeshMaliTarafHesab> kholasehMoroorGardeshMaliTarafHesabs = Forooshgah.ForooshgahContext.KholasehMoroorGardeshMaliTarafHesab(dorehMali.TarikhShoro.Value, dorehMali.TarikhPayan.Value, Forooshgah.ForooshgahContext.ShobehUserSettings.ShobehJari);


                // Every external account gets a record, including those with no activity in the
                // old period; those start at zero.
                Forooshgah.ForooshgahContext.TarafHesabBirooni.ForEach((tarafHesab) =>
                {
                    //Mandeh
                    KholasehMoroorGardeshMaliTarafHesab mandeh = kholasehMoroorGardeshMaliTarafHesabs.FirstOrDefault(kholaseh => kholaseh.TarafHesabID == tarafHesab.ID);
                    // The signed cumulative closing balance is carried over as it is, with no
                    // debit or credit flag applied, unlike the single-account path below.
                    decimal mandehPayanDoreh = mandeh == null ? Convert.ToDecimal(0) : mandeh.MandehTajamoeiPayanDoreh;

                    //Avvaldoreh tarafHesab
                    AvvalDorehTarafHesab avvalDorehTarafHesab = new AvvalDorehTarafHesab()
                    {
                        TarafHesab = tarafHesab,
                        DorehMali = dorehMaliJadid,
                        Mablagh = mandehPayanDoreh
                    };
                    avvalDorehTarafHesab.Confirm();
                });
            }
            else//select TarafHesab Mostaghim from child
            {
                // The sign is taken from the debit flag. Example: an opening balance of 500
                // becomes +500 when the flag is true, and -500 when it is false or null, so a null
                // flag counts as credit.
                AvvalDorehTarafHesab avvalDorehTarafHesab = new AvvalDorehTarafHesab()
                {
                    TarafHesab = selectedTarafHesab,
                    DorehMali = dorehMaliJadid,
                    Mablagh = selectedTarafHesab.IsBedehkarAvvalDoreh == true ? selectedTarafHesab.MandehAvvalDoreh : - selectedTarafHesab.MandehAvvalDoreh             
                };
                avvalDorehTarafHesab.Confirm();
            }

            
        }
        
        private int _ID;

        private TarafHesab _TarafHesab;

        private DorehMali _DorehMali;

        private decimal _Mablagh;

        /// <summary>
        /// The branch reference is never set by either creation path above, so these records leave
        /// it and its key empty unless other code fills them in.
        /// </summary>
        private VahedSenfi _Shobeh;
        /// <summary>
        /// There is no comment for ID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ID", Identifier=true)]
        [global::System.ComponentModel.DataAnnotations.Key]
        [global::System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(global::System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public override int ID {
            get {
                return this._ID;
            }
            set {
                object oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for TarafHesab in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="TarafHesab", ManyToOneColumns="TarafHesabID")]
        public virtual TarafHesab TarafHesab {
            get {
                return this._TarafHesab;
            }
            set {
                object oldValue = this._TarafHesab;
                this._TarafHesab = value;
                if ((EntityObject.ForeignKeyInsertUpdate == false)) {
                    if ((this._TarafHesab != null)) {
                        this.TarafHesabID = this._TarafHesab.ID;
                    }
                    else 
                        this.TarafHesabID = default(global::System.Nullable<int>);
                }
                this.OnPropertyChanged("TarafHesab", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for DorehMali in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="DorehMali", ManyToOneColumns="DorehMaliID")]
        public virtual DorehMali DorehMali {
            get {
                return this._DorehMali;
            }
            set {
                object oldValue = this._DorehMali;
                this._DorehMali = value;
                if ((EntityObject.ForeignKeyInsertUpdate == false)) {
                    if ((this._DorehMali != null)) {
                        this.DorehMaliID = this._DorehMali.ID;
                    }
                    else 
                        this.DorehMaliID = default(global::System.Nullable<int>);
                }
                this.OnPropertyChanged("DorehMali", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for Mablagh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="Mablagh")]
        public virtual decimal Mablagh {
            get {
                return this._Mablagh;
            }
            set {
                object oldValue = this._Mablagh;
                this._Mablagh = value;
                this.OnPropertyChanged("Mablagh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for Shobeh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="Shobeh", ManyToOneColumns="ShobehID")]
        public virtual VahedSenfi Shobeh {
            get {
                return this._Shobeh;
            }
            set {
                object oldValue = this._Shobeh;
                this._Shobeh = value;
                if ((EntityObject.ForeignKeyInsertUpdate == false)) {
                    if ((this._Shobeh != null)) {
                        this.ShobehID = this._Shobeh.ID;
                    }
                    else 
                        this.ShobehID = default(global::System.Nullable<int>);
                }
                this.OnPropertyChanged("Shobeh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for TarafHesabID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="TarafHesabID", IsForeignKeyProperty=true)]
        public virtual global::System.Nullable<int> TarafHesabID {
            get;
            set;
        }
        
        /// <summary>
        /// There is no comment for DorehMaliID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="DorehMaliID", IsForeignKeyProperty=true)]
        public virtual global::System.Nullable<int> DorehMaliID {
            get;
            set;
        }
        
        /// <summary>
        /// There is no comment for ShobehID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ShobehID", IsForeignKeyProperty=true)]
        public virtual global::System.Nullable<int> ShobehID {
            get;
            set;
        }
        
        /// <summary>
        /// There is no comment for TarafHesabAvailable in the schema.
        /// </summary>
        public virtual bool TarafHesabAvailable {
            get {
                return (this.TarafHesab != null);
            }
        }
        
        /// <summary>
        /// There is no comment for DorehMaliAvailable in the schema.
        /// </summary>
        public virtual bool DorehMaliAvailable {
            get {
                return (this.DorehMali != null);
            }
        }
        
        /// <summary>
        /// There is no comment for MablaghAvailable in the schema.
        /// </summary>
        public virtual bool MablaghAvailable {
            get {
                return this.Mablagh != decimal.Zero;
            }
        }
        
        /// <summary>
        /// There is no comment for ShobehAvailable in the schema.
        /// </summary>
        public virtual bool ShobehAvailable {
            get {
                return (this.Shobeh != null);
            }
        }
        
        public override string Identifier {
            get {
                return this.ID.ToString();
            }
        }
    }
    
    /// <summary>
    /// There are no comments for Bank in the schema.
    /// </summary>
    [global::Mercury.Framework.EntityInfoAttribute(Name="Bank", System="LayerC")]
    public class Bank : global::Mercury.Framework.EntityObject {
        
        private global::System.Collections.Generic.IList<ShobehBank> _PersistentShobehHa = new global::System.Collections.Generic.List<ShobehBank>();

        /// <summary>
        /// The central bank is recognised only by the exact identifier "10". Comparison is ordinal
        /// and case-sensitive, so padded or differently formatted values do not match.
        /// </summary>
        public virtual bool IsBankMarkazi
        {
            get
            {
                if (ShenasehBank == "10") return true;

                return false;
            }
        }

        public Bank() {
        }
        
        private int _ID;

        private string _ShenasehBank;

        private string _NamBank;

        /// <summary>
        /// Balances and turnovers on Bank are int, while the opening-balance entities use decimal,
        /// so bank amounts carry no fractional part.
        /// </summary>
        private int _MandehAvalDoreh;

        private int _GardeshBedehkar;

        private int _GardeshBestankar;

        private int _Mandeh;

        private global::Commons.Reactive.EList<ShobehBank> _ShobehHa;
        /// <summary>
        /// There is no comment for ID in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ID", Identifier=true)]
        [global::System.ComponentModel.DataAnnotations.Key]
        [global::System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(global::System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public override int ID {
            get {
                return this._ID;
            }
            set {
                object oldValue = this._ID;
                this._ID = value;
                this.OnPropertyChanged("ID", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for ShenasehBank in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ShenasehBank")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public virtual string ShenasehBank {
            get {
                return this._ShenasehBank;
            }
            set {
                object oldValue = this._ShenasehBank;
                this._ShenasehBank = value;
                this.Validate_String("ShenasehBank", this.ShenasehBank);
                this.OnPropertyChanged("ShenasehBank", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for NamBank in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="NamBank", IsTitleProperty=true)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public virtual string NamBank {
            get {
                return this._NamBank;
            }
            set {
                object oldValue = this._NamBank;
                this._NamBank = value;
                this.Validate_String("NamBank", this.NamBank);
                this.OnPropertyChanged("NamBank", oldValue, value);
                // The new name is mirrored to the sister entity after the change notification has
                // been raised for this instance.
                if ((this.SisterEntity != null)) {
                    this.BankSisterEntity.NamBank = value;
                }
            }
        }
        
        /// <summary>
        /// There is no comment for MandehAvalDoreh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="MandehAvalDoreh")]
        public virtual int MandehAvalDoreh {
            get {
                return this._MandehAvalDoreh;
            }
            set {
                
                object oldValue = this._MandehAvalDoreh;

                
                this._MandehAvalDoreh = value;
                this.OnPropertyChanged("MandehAvalDoreh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for GardeshBedehkar in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="GardeshBedehkar")]
        public virtual int GardeshBedehkar {
            get {
                return this._GardeshBedehkar;
            }
            set {
                object oldValue = this._GardeshBedehkar;
                this._GardeshBedehkar = value;
                this.OnPropertyChanged("GardeshBedehkar", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for GardeshBestankar in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="GardeshBestankar")]
        public virtual int GardeshBestankar {
            get {
                return this._GardeshBestankar;
            }
            set {
                
                object oldValue = this._GardeshBestankar;

                
                this._GardeshBestankar = value;
                this.OnPropertyChanged("GardeshBestankar", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for Mandeh in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="Mandeh")]
        public virtual int Mandeh {
            get {
                return this._Mandeh;
            }
            set {
                object oldValue = this._Mandeh;
                this._Mandeh = value;
                this.OnPropertyChanged("Mandeh", oldValue, value);
            }
        }
        
        /// <summary>
        /// There is no comment for ShobehHa in the schema.
        /// </summary>
        [global::Mercury.Framework.EntityPropertyInfoAttribute(Name="ShobehHa", KeyColumns="BankID", ParentChildRelation=true)]
        public virtual global::System.Collections.Generic.IList<ShobehBank> PersistentShobehHa {
            get {
                return this._PersistentShobehHa;
            }
            set {
                this._PersistentShobehHa = value;
            }
        }
        
        /// <summary>
        /// The observable list is built lazily from the persisted list the first time it is read,
        /// and it is subscribed to once so that added branches get their parent link set.
        /// </summary>
        public virtual global::Commons.Reactive.EList<ShobehBank> ShobehHa {
            get {
                if ((this._ShobehHa == null)) {
                    this._ShobehHa = this.PersistentShobehHa.ToEList(true);
                    this._ShobehHa.ListChanged+=this.ShobehHaChanged;
                }
                return this._ShobehHa;
            }
            set {
                // The setter works only before first use. Once the getter or setter has created
                // the list, replacing it throws, because the existing list already carries the
                // change handler.
                if ((this._ShobehHa != null)) {
                    throw new System.ApplicationException("This property isn\'t updatable after initialization");
                }
                this._ShobehHa = value;
                // The persisted list is rebuilt from the new observable list so that both refer to
                // the same branches.
                this.PersistentShobehHa = this._ShobehHa.OfType<ShobehBank>(false);
                this._ShobehHa.ListChanged+=this.ShobehHaChanged;
                this.OnCollectionChanged("ShobehHa", this.ShobehHa);
            }
        }
        
        /// <summary>
        /// A collection-change notification is raised for every list change. Only added items also
        /// get their back-reference to this bank set and their post-creation hook run, and the
        /// parent link is set before that hook.
        /// </summary>
        private void ShobehHaChanged(object sender, global::System.ComponentModel.ListChangedEventArgs args) {
            this.OnCollectionChanged("ShobehHa", this.ShobehHa);
            if ((args.ListChangedType == global::System.ComponentModel.ListChangedType.ItemAdded)) {
                this.UpdateCollectionReferenceToParent<ShobehBank>(this.ShobehHa, args.NewIndex, "Bank");
                this.ShobehHa[args.NewIndex].AfterCreation();
            }
        }
        
        /// <summary>
        /// There is no comment for ShenasehBankAvailable in the schema.
        /// </summary>
        public virtual bool ShenasehBankAvailable {
            get {
                return (this.ShenasehBank != null);
            }
        }
        
        /// <summary>
        /// There is no comment for NamBankAvailable in the schema.
        /// </summary>
        public virtual bool NamBankAvailable {
            get {
                return (this.NamBank != null);
            }
        }
        
        /// <summary>
        /// There is no comment for MandehAvalDorehAvailable in the schema.
        /// </summary>
        public virtual bool MandehAvalDorehAvailable {
            get {
                return this.MandehAvalDoreh != 0;
            }
        }
        
        /// <summary>
        /// There is no comment for GardeshBedehkarAvailable in the schema.
        /// </summary>
        public virtual bool GardeshBedehkarAvailable {
            get {
                return this.GardeshBedehkar != 0;
            }
        }
        
        /// <summary>
        /// There is no comment for GardeshBestankarAvailable in the schema.
        /// </summary>
        public virtual bool GardeshBestankarAvailable {
            get {
                return this.GardeshBestankar != 0;
            }
        }
        
        /// <summary>
        /// There is no comment for MandehAvailable in the schema.
        /// </summary>
        public virtual bool MandehAvailable {
            get {
                return this.Mandeh != 0;
            }
        }
        
        /// <summary>
        /// There is no comment for ShobehHaAvailable in the schema.
        /// </summary>
        public virtual bool ShobehHaAvailable {
            get {
                // Reading this forces the lazy list to be created, which fixes ShobehHa so it can
                // no longer be assigned.
                return (this.ShobehHa.Count > 0);
            }
        }

        /// <summary>
        /// There is no comment for IsBankMarkaziAvailable in the schema.
        /// </summary>
        public virtual bool IsBankMarkaziAvailable
        {
            get
            {
                var result = IsBankMarkazi;
                // Always returns true; the computed flag is read but does not affect the result.
                return true;
            }
        }

        /// <summary>
        /// There is no comment for Title in the schema.
        /// </summary>
        public override string Title {
            get {
                return this.NamBank;
            }
        }
        
        /// <summary>
        /// There is no comment for BankSisterEntity in the schema.
        /// </summary>
        public virtual Bank BankSisterEntity {
            get {
                return ((Bank)(this.SisterEntity));
            }
            set {
                this.SisterEntity = value;
            }
        }
        
        public override string Identifier {
            get {
                return this.ID.ToString();
            }
        }
        
        /// <summary>
        /// Validates the two required strings and the persisted branch list before the base checks
        /// run.
        /// </summary>
        public override void Validate() {
            this.Validate_String("ShenasehBank", this.ShenasehBank);
            this.Validate_String("NamBank", this.NamBank);
            this.Validate("ShobehHa", this.PersistentShobehHa);
            base.Validate();
        }
    }
}
