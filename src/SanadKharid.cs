/*
 * Models a purchase document on top of SanadKala, adding a required supplier reference
 * (TarafHesab), its nullable foreign key, and a decimal amount. The supplier setter keeps the key
 * in step with the reference, validates, and raises OnPropertyChanged with old and new values.
 * Copy extends the base copy with supplier and cost fields, and GetFetchPath lists related paths
 * to load with the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name = "SanadKharid")]
    public class SanadKharid : SanadKala
    {
        #region Property TaminKonandeh

        [EntityPropertyInfo(Name = "TaminKonandeh", ManyToOneColumns = "TaminKonandehID")]
        [Required]
        public virtual TarafHesab TaminKonandeh
        {
            get
            {
                return _TaminKonandeh;
            }

            set
            {
                object oldValue = _TaminKonandeh;
                _TaminKonandeh = value;

                // Only while EntityObject.ForeignKeyInsertUpdate is false is TaminKonandehID
                // derived from the reference (its ID, or null for a null reference); otherwise the
                // key keeps its previous value.
                if (!EntityObject.ForeignKeyInsertUpdate)
                {
                    if (_TaminKonandeh != null)
                        this.TaminKonandehID = _TaminKonandeh.ID;
                    else
                        this.TaminKonandehID = null;
                }

                // Validation runs after both the field and the key are updated, so it checks the
                // new supplier; the old value captured before assignment is then passed to the
                // change notification.
                Validate_Entity("TaminKonandeh", this.TaminKonandeh);
                OnPropertyChanged("TaminKonandeh", oldValue, value);
            }
        }
        private TarafHesab _TaminKonandeh;

        #endregion

        #region ForeignKeyPart TaminKonandehID

        [EntityPropertyInfo(Name = "TaminKonandehID", IsForeignKeyProperty = true)]
        public virtual int? TaminKonandehID
        {
            get;
            set;
        }

        #endregion
        
        #region Property MegdarDarDaryaftAmani

        [EntityPropertyInfo(Name = "MegdarDarDaryaftAmani")]
        public virtual decimal MegdarDarDaryaftAmani
        {
            get
            {
                return _MegdarDarDaryaftAmani;
            }

            set
            {
                object oldValue = _MegdarDarDaryaftAmani;
                _MegdarDarDaryaftAmani = value;
                OnPropertyChanged("MegdarDarDaryaftAmani", oldValue, value);
            }
        }
        private decimal _MegdarDarDaryaftAmani;

        #endregion

        #region Property TaminKonandehAvailable

        public virtual bool TaminKonandehAvailable
        {
            get
            {
                return this.TaminKonandeh != null;
            }
        }

        #endregion
        #region Property MegdarDarDaryaftAmaniAvailable
        public virtual bool MegdarDarDaryaftAmaniAvailable
        {
            get
            {
                // Any nonzero amount, negative included, counts as available; exactly 0 reads as
                // absent.
                return this.MegdarDarDaryaftAmani != 0;
            }
        }

        #endregion

        public SanadKharid()
        {
        }
        public override void Validate()
        {
            // The supplier is checked again here because a document never assigned a supplier has
            // not gone through the setter's validation.
            Validate_Entity("TaminKonandeh", this.TaminKonandeh);
            base.Validate();
        }
        protected override void Copy<TSourceRadif, TTargetRadif>(SanadKala target, SanadKala source,
            Action<TSourceRadif, TTargetRadif> changeRadif = null)
        {
            base.Copy<TSourceRadif, TTargetRadif>(target, source, changeRadif);
            // Both arguments must be SanadKharid instances, since the as casts give null otherwise
            // and the assignments below would throw.
            var sanad = target as SanadKharid;
            var sourceSanad = source as SanadKharid;
            // Assigning through the setter also sets TaminKonandehID and runs validation, as any
            // other assignment does.
            sanad.TaminKonandeh = sourceSanad.TaminKonandeh;
            sanad.MablaghTakhfif = sourceSanad.MablaghTakhfif;
            sanad.KerayehHaml = sourceSanad.KerayehHaml;
            sanad.Arz = sourceSanad.Arz;
            sanad.NerkhArz = sourceSanad.NerkhArz;
        }

        [FetchPath()]
        public static List<string> GetFetchPath()
        {
            // A new list is built on each call, so callers may change it freely.
            var list = new List<string>();
            list.Add("PersistentRadifha");
            list.Add("Moshtari");
            list.Add("TaminKonandeh");
            return list;
        }
    }
}
