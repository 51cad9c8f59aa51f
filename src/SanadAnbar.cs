/*
 * Models a warehouse document whose confirmation moves stock row by row. The chosen document type
 * (NoeSanadAnbar) supplies the direction flag Voroodi, and AfterConfirm reads that flag to
 * increase, decrease or overwrite stock for each row. For a transfer (code HavalehEnteghal) it
 * also builds and confirms a second, linked receipt into the destination warehouse. The
 * many-to-one properties keep their foreign-key ID columns in step, and CustomValidate requires a
 * destination for transfers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Mercury.Framework;
using Commons.Reactive;
using NHibernate;
using NHibernate.Linq;
using NHibernate.AdoNet;
using System.Data.Common;

namespace Forooshgah
{
    [EntityInfo(Name="SanadAnbar")]
    public class SanadAnbar : SanadKala
    {
        /// <summary>
        /// Copies the direction from the document type only when name is NoeSanadAnbar, but resets
        /// NoeSanad to SanadAnbar on every call, whatever property changed.
        /// </summary>
        public override void OnPropertyChanged(String name)
        {
            base.OnPropertyChanged(name);
            if (name == "NoeSanadAnbar")
                this.Voroodi = this.NoeSanadAnbar.Voroodi;
            this.NoeSanad = Forooshgah.NoeSanad.SanadAnbar;
        }

        public override void AfterConfirm()
        {
            base.AfterConfirm();
            var dorehMali = ForooshgahContext.DorehMaliFaal.FirstOrDefault();
            // When exactly one financial period exists, an opening document (EftetahiyehAnbar) is
            // forced to be an input. This must happen before UpdateMaster, because its callback
            // branches on Voroodi for every row.
            if (ForooshgahContext.DorehMali.ToList().Count == 1 && NoeSanadAnbar.Code == "EftetahiyehAnbar")
                this.Voroodi = 1;
            UpdateMaster(this, (Kala kala, RadifSanadKala radifSanad) =>
            {
                // The kala handed in may be a stale session copy, so it is evicted, announced and
                // reloaded by ID before its stock changes. The reloaded instance is the one used
                // by the stock calls and by OnRelatedEntityChanged.
                SessionHandler.Run(session => session.Evict(kala));
                OnRelatedEntityEvicted(kala);
                kala = ForooshgahContext.Kala.First(k => k.ID == kala.ID);
                if (this.Voroodi == 1)
                {
                    SanadKala.IncreaseMojoodi(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, this.Anbar, false, NoeSanadAnbar.Code == "EftetahiyehAnbar");
                }
                else if (this.Voroodi == -1)
                    SanadKala.DecreaseMojoodi(kala, radifSanad.Sanad.GetType(), radifSanad.Meghdar, this.Anbar, false);
                else if (this.Voroodi == 0)
                {
                    // Voroodi 0 overwrites stock rather than adjusting it: for a row with Meghdar
                    // 7, both Mojoodi and MojoodiAvvalDoreh of this kala in this warehouse become
                    // 7. If no MojoodiAnbar record exists, nothing is written, and SingleOrDefault
                    // throws if several exist.
                    var mojoodiAnbar = ForooshgahContext.MojoodiAnbar.SingleOrDefault(mojoodi =>mojoodi.KalaID==kala.ID && mojoodi.AnbarID == this.AnbarID);
                    if (mojoodiAnbar != null)
                    {
                        mojoodiAnbar.Mojoodi = radifSanad.Meghdar;
                        mojoodiAnbar.MojoodiAvvalDoreh = radifSanad.Meghdar;
                        mojoodiAnbar.Save();
                    }
                }
                OnRelatedEntityChanged(kala);
            });
            // A transfer out is mirrored by a ResidEnteghal receipt into AnbarMaghsad, linked back
            // through SanadMortabet. Voroodi is set after NoeSanadAnbar so the input direction
            // holds. Confirming the receipt runs this method again and raises stock at the
            // destination, and because its code differs it creates no further document.
            if (this.NoeSanadAnbar.Code == "HavalehEnteghal")
            {
                var sanad = new SanadAnbar();
                sanad.AfterCreation();
                sanad.NoeSanadAnbar = ForooshgahContext.NoeSanadAnbar.SingleOrDefault(noeSanadAnbar => noeSanadAnbar.Code == "ResidEnteghal");
                sanad.Anbar = this.AnbarMaghsad;
                sanad.Voroodi = 1;
                sanad.SanadMortabet = this;
                foreach (var radif in this.Radifha)
                {
                    // Only Kala and Meghdar are copied, so every receipt row is a new object
                    // belonging to the new document.
                    var newRadif = new RadifSanadKala()
                    {
                        Kala = radif.Kala,
                        Meghdar = radif.Meghdar
                    };
                    sanad.Radifha.Add(newRadif);
                }
                sanad.Confirm();
            }
        }

        /// <summary>
        /// Each document kind keeps its own last-number counter in SanadStates, and this pair reads
        /// and writes the warehouse-document one.
        /// </summary>
        public override int GetAkharinShomareh(SanadStates sanadStates)
        {
            return sanadStates.AkharinShomarehSanadAnbar;
        }

        public override void SetAkharinShomareh(SanadStates sanadStates, int value)
        {
            sanadStates.AkharinShomarehSanadAnbar = value;
        }

        [EntityPropertyInfo(Name = "NoeSanadAnbar", ManyToOneColumns = "NoeSanadAnbarID")]
        public virtual NoeSanadAnbar NoeSanadAnbar
        {
            get { return _NoeSanadAnbar; }
            // Stores the object, copies its ID (or null) into NoeSanadAnbarID unless
            // EntityObject.ForeignKeyInsertUpdate is set, then raises a change carrying the old
            // and new values. The two setters below follow the same pattern.
            set
            {
                var _oldValue = _NoeSanadAnbar;
                _NoeSanadAnbar = value;
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_NoeSanadAnbar != null)
                        NoeSanadAnbarID = _NoeSanadAnbar.ID;
                    else
                        NoeSanadAnbarID = null;
                }
                this.OnPropertyChanged("NoeSanadAnbar", _oldValue, value);
            }
        }
        NoeSanadAnbar _NoeSanadAnbar;

        [EntityPropertyInfo(Name = "AnbarMaghsad", ManyToOneColumns = "AnbarMaghsadID")]
        public virtual Anbar AnbarMaghsad
        {
            get { return _AnbarMaghsad; }
            set
            {
                var _oldValue = _AnbarMaghsad;
                _AnbarMaghsad = value;
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_AnbarMaghsad != null)
                        AnbarMaghsadID = _AnbarMaghsad.ID;
                    else
                        AnbarMaghsadID = null;
                }
                this.OnPropertyChanged("AnbarMaghsad", _oldValue, value);
            }
        }
        Anbar _AnbarMaghsad;

        [EntityPropertyInfo(Name = "SanadMortabet", ManyToOneColumns = "SanadMortabetID")]
        public virtual Sanad SanadMortabet
        {
            get { return _SanadMortabet; }
            set
            {
                var _oldValue = _SanadMortabet;
                _SanadMortabet = value;
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_SanadMortabet != null)
                        SanadMortabetID = _SanadMortabet.ID;
                    else
                        SanadMortabetID = null;
                }
                this.OnPropertyChanged("SanadMortabet", _oldValue, value);
            }
        }
        Sanad _SanadMortabet;

        [EntityPropertyInfo(Name = "NoeSanadAnbarID", IsForeignKeyProperty = true)]
        public virtual int? NoeSanadAnbarID { get; set; }

        [EntityPropertyInfo(Name = "AnbarMaghsadID", IsForeignKeyProperty = true)]
        public virtual int? AnbarMaghsadID { get; set; }

        [EntityPropertyInfo(Name = "SanadMortabetID", IsForeignKeyProperty = true)]
        public virtual int? SanadMortabetID { get; set; }

        /// <summary>
        /// Typed view over the base row collection, created lazily on first read. Because a read
        /// fills _Radifha, the setter only succeeds if the collection has never been read and
        /// throws afterwards.
        /// </summary>
        public virtual EList<RadifSanadKala> Radifha
        {
            get
            {
                if (this._Radifha == null)
                    this._Radifha = base.Radifha.Cast<RadifSanadKala>(true);
                return this._Radifha;
            }
            set
            {
                if (this._Radifha != null)
                    throw new ApplicationException("This property isn't updatable after initialization");
                this._Radifha = value;
                base.Radifha = this._Radifha.OfType<RadifSanadKala>(false);
                OnCollectionChanged("Radifha", Radifha);
            }
        }

        EList<RadifSanadKala> _Radifha;

        public virtual bool NoeSanadAnbarAvailable { get { return this.NoeSanadAnbar != null; } }
        public virtual bool AnbarMaghsadAvailable { get { return this.AnbarMaghsad != null; } }
        public virtual bool SanadMortabetAvailable { get { return this.SanadMortabet != null; } }

        public SanadAnbar()
        {
        }

        public override void CustomValidate()
        {
            base.CustomValidate();
            // A transfer needs a destination warehouse, and passing a null message clears any
            // earlier error on AnbarMaghsad.
            if (this.NoeSanadAnbar.Code == "HavalehEnteghal" && this.AnbarMaghsad == null)
                SetPropertyError("AnbarMaghsad", "به انبار نمی تواند خالی باشد");
            else
                SetPropertyError("AnbarMaghsad", null);
        }
    }
}
