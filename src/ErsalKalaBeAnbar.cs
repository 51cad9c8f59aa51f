/*
 * Carries one row of movement figures for a Kala: its numeric ID and title, decimal incoming and
 * outgoing amounts, a long Code and two nullable flags, ErsalBeAnbar and Voroodi. The EntityInfo
 * attribute also names ErsalKalaBeAnbarView. There is no navigation property: KalaID and OnvanKala
 * are plain values, so changing one never updates the other. Every setter stores the value and
 * then raises OnPropertyChanged with the old and new values, and no setter validates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name="ErsalKalaBeAnbar", View="ErsalKalaBeAnbarView")]
    public class ErsalKalaBeAnbar : EntityObject
    {
    	
    	private int _ID;
    	
    	/// <summary>
    	/// KalaID is a bare int, not a foreign-key property with a Kala object behind it, and
    	/// KalaIDAvailable reads 0 as missing.
    	/// </summary>
    	private int _KalaID;
    	
    	/// <summary>
    	/// OnvanKala is stored apart from KalaID, so it is not refreshed when KalaID changes.
    	/// </summary>
    	private string _OnvanKala;
    	
    	/// <summary>
    	/// Decimal keeps fractional amounts exact; for example, 2.5 stays 2.5 rather than becoming
    	/// a binary approximation.
    	/// </summary>
    	private decimal _MeghdarVoroodi;
    	
    	private decimal _MeghdarKhorooji;
    	    	
    	/// <summary>
    	/// Code is a long rather than an int, so values above 2,147,483,647 fit.
    	/// </summary>
    	private long _Code;
    	    	
    	/// <summary>
    	/// Each flag is nullable and so has three states, with null distinct from false.
    	/// </summary>
    	private System.Nullable<bool> _ErsalBeAnbar;
    	
    	private System.Nullable<bool> _Voroodi;
    	    	
    	#region Entity Properties
    	
        [EntityPropertyInfo(Name = "ID", Identifier=true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                var oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "KalaID")]
        public virtual int KalaID
        {
            get
            {
                return _KalaID;
            }
            set
            {
                var oldValue = _KalaID;
                _KalaID = value;
                OnPropertyChanged("KalaID", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "OnvanKala")]
        public virtual string OnvanKala
        {
            get
            {
                return _OnvanKala;
            }
            set
            {
                var oldValue = _OnvanKala;
                _OnvanKala = value;
                OnPropertyChanged("OnvanKala", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "MeghdarVoroodi")]
        public virtual decimal MeghdarVoroodi
        {
            get
            {
                return _MeghdarVoroodi;
            }
            set
            {
                var oldValue = _MeghdarVoroodi;
                _MeghdarVoroodi = value;
                OnPropertyChanged("MeghdarVoroodi", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "MeghdarKhorooji")]
        public virtual decimal MeghdarKhorooji
        {
            get
            {
                return _MeghdarKhorooji;
            }
            set
            {
                var oldValue = _MeghdarKhorooji;
                _MeghdarKhorooji = value;
                OnPropertyChanged("MeghdarKhorooji", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Code")]
        public virtual long Code
        {
            get
            {
                return _Code;
            }
            set
            {
                var oldValue = _Code;
                _Code = value;
                OnPropertyChanged("Code", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "ErsalBeAnbar")]
        public virtual System.Nullable<bool> ErsalBeAnbar
        {
            get
            {
                return _ErsalBeAnbar;
            }
            set
            {
                var oldValue = _ErsalBeAnbar;
                _ErsalBeAnbar = value;
                OnPropertyChanged("ErsalBeAnbar", oldValue, value);
            }
        }
    	
        [EntityPropertyInfo(Name = "Voroodi")]
        public virtual System.Nullable<bool> Voroodi
        {
            get
            {
                return _Voroodi;
            }
            set
            {
                var oldValue = _Voroodi;
                _Voroodi = value;
                OnPropertyChanged("Voroodi", oldValue, value);
            }
        }
        
        		
        #endregion Entity Properties
        
        public virtual bool KalaIDAvailable
        {
            get
            {
                return KalaID != 0;
            }
        }
        
        public virtual bool OnvanKalaAvailable
        {
            get
            {
                return OnvanKala != null;
            }
        }
        
        public virtual bool MeghdarVoroodiAvailable
        {
            get
            {
                // Decimal equality ignores scale, so 0.00m also reports false, while 0.001m
                // reports true.
                return MeghdarVoroodi != decimal.Zero;
            }
        }
        
        public virtual bool MeghdarKhoroojiAvailable
        {
            get
            {
                // An outgoing amount of exactly zero is reported as absent, the same as one that
                // was never set.
                return MeghdarKhorooji != decimal.Zero;
            }
        }
        
        public virtual bool CodeAvailable
        {
            get
            {
                // A Code of 0 reports false, and any other long, negative ones included, reports
                // true.
                return Code != 0;
            }
        }
        
        public virtual bool ErsalBeAnbarAvailable
        {
            get
            {
                // ErsalBeAnbar = false still reports true here; only null reports false.
                return ErsalBeAnbar.HasValue;
            }
        }
        
        public virtual bool VoroodiAvailable
        {
            get
            {
                return Voroodi.HasValue;
            }
        }
        
        
        #region Constructors
    	
        #endregion Constructors
        
        public override string Identifier
        {
			get
			{ 
				// The identifier uses ID, not Code or KalaID.
				return ID.ToString();
			}
		}
    }
}
