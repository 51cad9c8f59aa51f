/*
 * Maps an entity onto the ListTasviehFactorTarafHesabView view named in EntityInfo. Each record
 * carries a TarafHesab's ID, Code, Nam and NamKhanevadegi, plus five decimal sums. The class holds
 * no logic of its own: every setter stores the value and raises OnPropertyChanged with the old and
 * new values. The ...Available flags report whether each value counts as set, and Identifier
 * exposes ID as text.
 */
namespace Forooshgah
{
    using Mercury.Framework;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq.Expressions;

    /// <summary>
    /// 
    /// </summary>
    [EntityInfo(Name="ListTasviehFactorTarafHesab" , View = "ListTasviehFactorTarafHesabView")]
    public class ListTasviehFactorTarafHesab : EntityObject
    {
        /// <summary>
        /// ID carries the same key and identity attributes as the other entities, even though this
        /// entity's data is mapped to a view.
        /// </summary>
        private int _ID;
        /// <summary>
        /// TarafHesabID is a plain int rather than a foreign key. There is no TarafHesab reference
        /// and no ForeignKeyInsertUpdate syncing as in the other entities, and 0 means unset.
        /// </summary>
        private int _TarafHesabID;
        private int _Code;
        private string _Nam;
        private string _NamKhanevadegi;
        /// <summary>
        /// The sums are decimal, so they keep exact base-ten values. Nothing in this class checks
        /// that Sarjam matches any combination of the other four.
        /// </summary>
        private decimal _Sarjam;
        private decimal _JamNaghdi;
        private decimal _JamKartkhan;
        private decimal _JamBedehiNesiyeh;
        private decimal _JamBedehiEtebari;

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
        [EntityPropertyInfo(Name="TarafHesabID")]
        public virtual int TarafHesabID
        {
            get{ return _TarafHesabID;}
            set
            {
                var oldValue = _TarafHesabID;
                _TarafHesabID = value;
                // The notification fires even when the new value equals the old one, because no
                // setter in this class compares the two before storing.
                OnPropertyChanged("TarafHesabID", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="Code")]
        public virtual int Code
        {
            get{ return _Code;}
            set
            {
                var oldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="Nam")]
        public virtual string Nam
        {
            get{ return _Nam;}
            set
            {
                var oldValue = _Nam;
                _Nam = value;
                OnPropertyChanged("Nam", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="NamKhanevadegi")]
        public virtual string NamKhanevadegi
        {
            get{ return _NamKhanevadegi;}
            set
            {
                var oldValue = _NamKhanevadegi;
                _NamKhanevadegi = value;
                OnPropertyChanged("NamKhanevadegi", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="Sarjam")]
        public virtual decimal Sarjam
        {
            get{ return _Sarjam;}
            set
            {
                var oldValue = _Sarjam;
                _Sarjam = value;
                OnPropertyChanged("Sarjam", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="JamNaghdi")]
        public virtual decimal JamNaghdi
        {
            get{ return _JamNaghdi;}
            set
            {
                var oldValue = _JamNaghdi;
                _JamNaghdi = value;
                OnPropertyChanged("JamNaghdi", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="JamKartkhan")]
        public virtual decimal JamKartkhan
        {
            get{ return _JamKartkhan;}
            set
            {
                var oldValue = _JamKartkhan;
                _JamKartkhan = value;
                OnPropertyChanged("JamKartkhan", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="JamBedehiNesiyeh")]
        public virtual decimal JamBedehiNesiyeh
        {
            get{ return _JamBedehiNesiyeh;}
            set
            {
                var oldValue = _JamBedehiNesiyeh;
                _JamBedehiNesiyeh = value;
                OnPropertyChanged("JamBedehiNesiyeh", oldValue, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [EntityPropertyInfo(Name="JamBedehiEtebari")]
        public virtual decimal JamBedehiEtebari
        {
            get{ return _JamBedehiEtebari;}
            set
            {
                var oldValue = _JamBedehiEtebari;
                _JamBedehiEtebari = value;
                OnPropertyChanged("JamBedehiEtebari", oldValue, value);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual bool TarafHesabIDAvailable
        {
            // An int of 0 counts as unavailable, so a row whose TarafHesabID was never filled
            // reports false.
            get{ return TarafHesabID != 0;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool CodeAvailable
        {
            get{ return Code != 0;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool NamAvailable
        {
            // Strings are checked only for null, unlike the numeric flags, which treat zero as
            // missing.
            get{ return Nam != null;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool NamKhanevadegiAvailable
        {
            get{ return NamKhanevadegi != null;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool SarjamAvailable
        {
            // A sum of exactly zero reads as unavailable, so a total that is genuinely 0 reports
            // false even though it is known.
            get{ return Sarjam != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool JamNaghdiAvailable
        {
            get{ return JamNaghdi != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool JamKartkhanAvailable
        {
            get{ return JamKartkhan != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool JamBedehiNesiyehAvailable
        {
            get{ return JamBedehiNesiyeh != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual bool JamBedehiEtebariAvailable
        {
            get{ return JamBedehiEtebari != Decimal.Zero;}
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Identifier
        {
            get
            {
                // Returns ID as text, for example "15" for ID 15.
                return ID.ToString();
            }
        }
    }
}
