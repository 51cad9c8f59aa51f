/*
 * Holds one row of a stock-document report: document number, Shamsi date string, item code, item
 * title and quantity. The class is tagged with a View name alongside its entity name. Each setter
 * stores the new value and then raises OnPropertyChanged with the old and new values. The
 * Available flags treat null strings and zero numbers as missing.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region AsnadAnbarReport

    /// <summary>
    /// The attribute carries both the entity name and the view name "AsnadAnbarReportView".
    /// </summary>
    [EntityInfo(Name = "AsnadAnbarReport", View = "AsnadAnbarReportView")]
    public class AsnadAnbarReport : EntityObject
    {
        public AsnadAnbarReport()
            : base()
        {
        }


        #region Properties

        /// <summary>
        /// Backing field for the identity key. It stays 0 until a value is assigned.
        /// </summary>
        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set
            {
                // The old value is captured before the field is overwritten so that the change
                // notification can report both values.
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        private string _ShomarehSanad;
        [EntityPropertyInfo(Name = "ShomarehSanad")]
        public virtual string ShomarehSanad
        {
            get { return _ShomarehSanad; }
            set
            {
                object oldValue = _ShomarehSanad;
                _ShomarehSanad = value;
                OnPropertyChanged("ShomarehSanad", oldValue, value);
            }
        }

        /// <summary>
        /// The date is kept as text, so it is not parsed or checked as a DateTime here.
        /// </summary>
        private string _TarikhShamsi;
        [EntityPropertyInfo(Name = "TarikhShamsi")]
        public virtual string TarikhShamsi
        {
            get { return _TarikhShamsi; }
            set
            {
                object oldValue = _TarikhShamsi;
                _TarikhShamsi = value;
                OnPropertyChanged("TarikhShamsi", oldValue, value);
            }
        }

        /// <summary>
        /// Item code held as a 64-bit integer. Code 0 reads as unavailable below.
        /// </summary>
        private Int64 _CodeKala;
        [EntityPropertyInfo(Name = "CodeKala")]
        public virtual Int64 CodeKala
        {
            get { return _CodeKala; }
            set
            {
                object oldValue = _CodeKala;
                _CodeKala = value;
                OnPropertyChanged("CodeKala", oldValue, value);
            }
        }

        private string _OnvanKala;
        [EntityPropertyInfo(Name = "OnvanKala")]
        public virtual string OnvanKala
        {
            get { return _OnvanKala; }
            set
            {
                object oldValue = _OnvanKala;
                _OnvanKala = value;
                OnPropertyChanged("OnvanKala", oldValue, value);
            }
        }

        /// <summary>
        /// The quantity is decimal, so fractional amounts such as 2.5 are kept.
        /// </summary>
        private decimal _Meghdar;
        [EntityPropertyInfo(Name = "Meghdar")]
        public virtual decimal Meghdar
        {
            get { return _Meghdar; }
            set
            {
                object oldValue = _Meghdar;
                _Meghdar = value;
                OnPropertyChanged("Meghdar", oldValue, value);
            }
        }


        #endregion Properties

        #region Relational Properties

        public virtual Boolean ShomarehSanadAvailable
        {
            get
            {
                return (ShomarehSanad != null);
            }
        }

        public virtual Boolean TarikhShamsiAvailable
        {
            get
            {
                return (TarikhShamsi != null);
            }
        }

        /// <summary>
        /// A real item code of 0 would also report false here, because only non-zero values count
        /// as present.
        /// </summary>
        public virtual Boolean CodeKalaAvailable
        {
            get
            {
                return (CodeKala != 0);
            }
        }

        public virtual Boolean OnvanKalaAvailable
        {
            get
            {
                return (OnvanKala != null);
            }
        }

        public virtual Boolean MeghdarAvailable
        {
            get
            {
                // A quantity of exactly 0 reports as unavailable, just as it would if it had never
                // been set.
                return (Meghdar != 0);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties

        /// <summary>
        /// Returns the numeric key as text, for example ID 42 gives "42".
        /// </summary>
        public override string Identifier
        {
            get
            {
                { return ID.ToString(); }
            }
        }
        #endregion Fixed Properties
    }
    #endregion
}
