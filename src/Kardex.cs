/*
 * Holds one row of per-item figures as an EntityObject subclass, which the EntityInfo attribute
 * names Kardex with the view KardexView. Every property stores into its private backing field and
 * then reports the change through the inherited OnPropertyChanged, passing the property name, the
 * previous value and the new value. A read-only Available flag for each property except ID
 * compares the current value with its type's default. Identifier returns ID as text. No figure is
 * computed from another here; each one is assigned from outside.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;


namespace Forooshgah
{
    /// <summary>
    /// The Name and View strings are literals inside the attribute. Renaming the class or the view
    /// does not update them, so the class and its view stay linked only through this text.
    /// </summary>
    [EntityInfo(Name = "Kardex", View = "KardexView")]
    public class Kardex : EntityObject
    {
        #region Fields

        /// <summary>
        /// Code in this class writes these fields only inside the matching setters, so every change
        /// passes through OnPropertyChanged. Assigning a field directly would change the value
        /// without sending any notification.
        /// </summary>
        private int _ID;
        private int _KalaID;
        private string _OnvanKala;
        private string _VahedKala;
        private int _KamtarinGheymatKharid;
        private int _BishtarinGheymatKharid;
        private int _MianginVazniFeeKharid;
        private int _MianginVazniFeeForoosh;
        private int _MianginVazniSoodKala;
        private int _MeghdarKharid;
        private int _JamRialiKharidariShodeh;
        private int _MeghdarForoosh;
        private int _JamRialiForooshRafteh;
        private int _KolSoodHaselAzForoosh;
        private int _TedadKolZayeatVaMasraf;
        private int _TedadMojoodiDarAnbar;
        private int _ArzeshRialiMojoodi;

        #endregion


        /// <summary>
        /// Key marks ID as the primary key, DatabaseGenerated(Identity) marks it as filled in by
        /// the database on insert, and Required marks it as mandatory. All three come from the
        /// System.ComponentModel.DataAnnotations namespaces. A new instance holds 0 until something
        /// assigns ID.
        /// </summary>
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // The old value is read before the assignment so the notification can carry both
                // values. There is no equality check, so setting ID from 5 to 5 still calls
                // OnPropertyChanged("ID", 5, 5).
                var old = _ID;
                _ID = value;

                // The notification runs after the field is updated, so a handler that reads ID
                // back sees the new value.
                OnPropertyChanged("ID", old, value);
            }
        }

        /// <summary>
        /// KalaID is a plain int with no key or foreign-key attribute in this class. A value of 0
        /// is what KalaIDAvailable reports as absent.
        /// </summary>
        [EntityPropertyInfo(Name = "KalaID")]
        public virtual int KalaID
        {
            get { return _KalaID; }
            set
            {
                var old = _KalaID;
                _KalaID = value;

                OnPropertyChanged("KalaID", old, value);
            }
        }

        /// <summary>
        /// The setter stores null as it is. OnvanKalaAvailable tests only for null, so any non-null
        /// string counts as present, whatever it contains.
        /// </summary>
        [EntityPropertyInfo(Name = "OnvanKala")]
        public virtual string OnvanKala
        {
            get { return _OnvanKala; }
            set
            {
                var old = _OnvanKala;
                _OnvanKala = value;

                OnPropertyChanged("OnvanKala", old, value);
            }
        }

        [EntityPropertyInfo(Name = "VahedKala")]
        public virtual string VahedKala
        {
            get { return _VahedKala; }
            set
            {
                var old = _VahedKala;
                _VahedKala = value;

                OnPropertyChanged("VahedKala", old, value);
            }
        }

        /// <summary>
        /// The setter accepts any int, including negative numbers. No range check is made, and no
        /// comparison with BishtarinGheymatKharid or any other property.
        /// </summary>
        [EntityPropertyInfo(Name = "KamtarinGheymatKharid")]
        public virtual int KamtarinGheymatKharid
        {
            get { return _KamtarinGheymatKharid; }
            set
            {
                var old = _KamtarinGheymatKharid;
                _KamtarinGheymatKharid = value;

                OnPropertyChanged("KamtarinGheymatKharid", old, value);
            }
        }

        [EntityPropertyInfo(Name = "BishtarinGheymatKharid")]
        public virtual int BishtarinGheymatKharid
        {
            get { return _BishtarinGheymatKharid; }
            set
            {
                var old = _BishtarinGheymatKharid;
                _BishtarinGheymatKharid = value;

                OnPropertyChanged("BishtarinGheymatKharid", old, value);
            }
        }

        /// <summary>
        /// Being an int, this property holds whole numbers only, unlike the decimal quantities in
        /// KardexTedadi. A caller with a fractional figure must convert it before assigning.
        /// </summary>
        [EntityPropertyInfo(Name = "MianginVazniFeeKharid")]
        public virtual int MianginVazniFeeKharid
        {
            get { return _MianginVazniFeeKharid; }
            set
            {
                var old = _MianginVazniFeeKharid;
                _MianginVazniFeeKharid = value;

                OnPropertyChanged("MianginVazniFeeKharid", old, value);
            }
        }

        [EntityPropertyInfo(Name = "MianginVazniFeeForoosh")]
        public virtual int MianginVazniFeeForoosh
        {
            get { return _MianginVazniFeeForoosh; }
            set
            {
                var old = _MianginVazniFeeForoosh;
                _MianginVazniFeeForoosh = value;

                OnPropertyChanged("MianginVazniFeeForoosh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "MianginVazniSoodKala")]
        public virtual int MianginVazniSoodKala
        {
            get { return _MianginVazniSoodKala; }
            set
            {
                var old = _MianginVazniSoodKala;
                _MianginVazniSoodKala = value;

                OnPropertyChanged("MianginVazniSoodKala", old, value);
            }
        }

        [EntityPropertyInfo(Name = "MeghdarKharid")]
        public virtual int MeghdarKharid
        {
            get { return _MeghdarKharid; }
            set
            {
                var old = _MeghdarKharid;
                _MeghdarKharid = value;

                OnPropertyChanged("MeghdarKharid", old, value);
            }
        }

        /// <summary>
        /// Like every number in this class, this property is an int, limited to the range
        /// -2,147,483,648 to 2,147,483,647. A wider value needs an explicit cast by the caller
        /// before it can be assigned.
        /// </summary>
        [EntityPropertyInfo(Name = "JamRialiKharidariShodeh")]
        public virtual int JamRialiKharidariShodeh
        {
            get { return _JamRialiKharidariShodeh; }
            set
            {
                var old = _JamRialiKharidariShodeh;
                _JamRialiKharidariShodeh = value;

                OnPropertyChanged("JamRialiKharidariShodeh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "MeghdarForoosh")]
        public virtual int MeghdarForoosh
        {
            get { return _MeghdarForoosh; }
            set
            {
                var old = _MeghdarForoosh;
                _MeghdarForoosh = value;

                OnPropertyChanged("MeghdarForoosh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "JamRialiForooshRafteh")]
        public virtual int JamRialiForooshRafteh
        {
            get { return _JamRialiForooshRafteh; }
            set
            {
                var old = _JamRialiForooshRafteh;
                _JamRialiForooshRafteh = value;

                OnPropertyChanged("JamRialiForooshRafteh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "KolSoodHaselAzForoosh")]
        public virtual int KolSoodHaselAzForoosh
        {
            get { return _KolSoodHaselAzForoosh; }
            set
            {
                var old = _KolSoodHaselAzForoosh;
                _KolSoodHaselAzForoosh = value;

                OnPropertyChanged("KolSoodHaselAzForoosh", old, value);
            }
        }

        [EntityPropertyInfo(Name = "TedadKolZayeatVaMasraf")]
        public virtual int TedadKolZayeatVaMasraf
        {
            get { return _TedadKolZayeatVaMasraf; }
            set
            {
                var old = _TedadKolZayeatVaMasraf;
                _TedadKolZayeatVaMasraf = value;

                OnPropertyChanged("TedadKolZayeatVaMasraf", old, value);
            }
        }

        /// <summary>
        /// Nothing in this class derives TedadMojoodiDarAnbar from MeghdarKharid, MeghdarForoosh or
        /// TedadKolZayeatVaMasraf. Any arithmetic link between them has to be kept by whatever sets
        /// the values.
        /// </summary>
        [EntityPropertyInfo(Name = "TedadMojoodiDarAnbar")]
        public virtual int TedadMojoodiDarAnbar
        {
            get { return _TedadMojoodiDarAnbar; }
            set
            {
                var old = _TedadMojoodiDarAnbar;
                _TedadMojoodiDarAnbar = value;

                OnPropertyChanged("TedadMojoodiDarAnbar", old, value);
            }
        }

        [EntityPropertyInfo(Name = "ArzeshRialiMojoodi")]
        public virtual int ArzeshRialiMojoodi
        {
            get { return _ArzeshRialiMojoodi; }
            set
            {
                var old = _ArzeshRialiMojoodi;
                _ArzeshRialiMojoodi = value;

                OnPropertyChanged("ArzeshRialiMojoodi", old, value);
            }
        }

        #region Availability

        /// <summary>
        /// Each int flag compares against default(int), which is 0, so a real zero reads as
        /// unavailable. For example, KalaID 0 gives false, while KalaID -3 gives true.
        /// </summary>
        public virtual bool KalaIDAvailable
        {
            get { return KalaID != default(int); }
        }

        /// <summary>
        /// For string properties the only test is against null.
        /// </summary>
        public virtual bool OnvanKalaAvailable
        {
            get { return OnvanKala != null; }
        }

        public virtual bool VahedKalaAvailable
        {
            get { return VahedKala != null; }
        }

        public virtual bool KamtarinGheymatKharidAvailable
        {
            get { return KamtarinGheymatKharid != default(int); }
        }

        public virtual bool BishtarinGheymatKharidAvailable
        {
            get { return BishtarinGheymatKharid != default(int); }
        }

        public virtual bool MianginVazniFeeKharidAvailable
        {
            get { return MianginVazniFeeKharid != default(int); }
        }

        public virtual bool MianginVazniFeeForooshAvailable
        {
            get { return MianginVazniFeeForoosh != default(int); }
        }

        public virtual bool MianginVazniSoodKalaAvailable
        {
            get { return MianginVazniSoodKala != default(int); }
        }

        /// <summary>
        /// The flags are computed on every read through the virtual getters and are never stored.
        /// They change as soon as the property is set, and this class raises no change notification
        /// for the flags themselves. A subclass that overrides MeghdarKharid also changes what
        /// MeghdarKharidAvailable returns.
        /// </summary>
        public virtual bool MeghdarKharidAvailable
        {
            get { return MeghdarKharid != default(int); }
        }

        public virtual bool JamRialiKharidariShodehAvailable
        {
            get { return JamRialiKharidariShodeh != default(int); }
        }

        public virtual bool MeghdarForooshAvailable
        {
            get { return MeghdarForoosh != default(int); }
        }

        public virtual bool JamRialiForooshRaftehAvailable
        {
            get { return JamRialiForooshRafteh != default(int); }
        }

        public virtual bool KolSoodHaselAzForooshAvailable
        {
            get { return KolSoodHaselAzForoosh != default(int); }
        }

        public virtual bool TedadKolZayeatVaMasrafAvailable
        {
            get { return TedadKolZayeatVaMasraf != default(int); }
        }

        public virtual bool TedadMojoodiDarAnbarAvailable
        {
            get { return TedadMojoodiDarAnbar != default(int); }
        }

        /// <summary>
        /// The flag is false whenever ArzeshRialiMojoodi is 0, even if that value was assigned on
        /// purpose. Callers cannot tell a zero that was set apart from one that was never set.
        /// </summary>
        public virtual bool ArzeshRialiMojoodiAvailable
        {
            get { return ArzeshRialiMojoodi != default(int); }
        }

        #endregion

        #region Identifier

        /// <summary>
        /// Identifier is ID converted with ToString. An instance whose ID is still 0 yields "0",
        /// and ID 42 yields "42".
        /// </summary>
        public override string Identifier
        {
            get { return ID.ToString(); }
        }

        #endregion
    }
}
