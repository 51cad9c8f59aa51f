/*
 * An entity that the framework reads through the SanadHaView view named in its EntityInfo. It
 * holds four party IDs with matching names as strings, plus ShomarehSanad and NoeSanad. The IDs
 * are plain ints with no navigation references or foreign-key flags, so each Available flag treats
 * 0 as absent and a null string as missing. Each setter stores the value and then raises
 * OnPropertyChanged with the old and new value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
	/// <summary>
	/// The View setting names SanadHaView, so the framework can read these columns through that
	/// view rather than the SanadHa name alone.
	/// </summary>
	[EntityInfo(Name = "SanadHa", View = "SanadHaView")]
	public class SanadHa : EntityObject
	{
        #region Properties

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
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
		}
		
		/// <summary>
		/// A plain int rather than a nullable foreign key, so an absent party is stored as 0
		/// instead of null.
		/// </summary>
		private int _MoshtariID;
		[EntityPropertyInfo(Name = "MoshtariID")]
		public virtual int MoshtariID
		{
			get { return _MoshtariID; }
			set 
            {
                object oldValue = _MoshtariID;
                _MoshtariID = value;
                OnPropertyChanged("MoshtariID", oldValue, value);
            }
		}

		private int _TaminKonandehID;
		[EntityPropertyInfo(Name = "TaminKonandehID")]
		public virtual int TaminKonandehID
		{
			get { return _TaminKonandehID; }
			set 
            {
                object oldValue = _TaminKonandehID;
                _TaminKonandehID = value;
                OnPropertyChanged("TaminKonandehID", oldValue, value);
            }
		}

		private int _TarafAvalID;
		[EntityPropertyInfo(Name = "TarafAvalID")]
		public virtual int TarafAvalID
		{
			get { return _TarafAvalID; }
			set 
            {
                object oldValue = _TarafAvalID;
                _TarafAvalID = value;
                OnPropertyChanged("TarafAvalID", oldValue, value);
            }
		}

		private int _TarafMoghabelID;
		[EntityPropertyInfo(Name = "TarafMoghabelID")]
		public virtual int TarafMoghabelID
		{
			get { return _TarafMoghabelID; }
			set 
            {
                object oldValue = _TarafMoghabelID;
                _TarafMoghabelID = value;
                OnPropertyChanged("TarafMoghabelID", oldValue, value);
            }
		}

		private int _ShomarehSanad;
		[EntityPropertyInfo(Name = "ShomarehSanad")]
		public virtual int ShomarehSanad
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
		/// The name is kept in its own column; no code here keeps it in step with MoshtariID.
		/// </summary>
		private string _Moshtari;
		[EntityPropertyInfo(Name = "Moshtari")]
		public virtual string Moshtari
		{
			get { return _Moshtari; }
			set 
            {
                object oldValue = _Moshtari;
                _Moshtari = value;
                OnPropertyChanged("Moshtari", oldValue, value);
            }
		}

		private string _Taminkonandeh;
		[EntityPropertyInfo(Name = "Taminkonandeh")]
		public virtual string Taminkonandeh
		{
			get { return _Taminkonandeh; }
			set 
            {
                object oldValue = _Taminkonandeh;
                _Taminkonandeh = value;
                OnPropertyChanged("Taminkonandeh", oldValue, value);
            }
		}

		private string _TarafAval;
		[EntityPropertyInfo(Name = "TarafAval")]
		public virtual string TarafAval
		{
			get { return _TarafAval; }
			set 
            {
                object oldValue = _TarafAval;
                _TarafAval = value;
                OnPropertyChanged("TarafAval", oldValue, value);
            }
		}

		private string _TarafMoghabel;
		[EntityPropertyInfo(Name = "TarafMoghabel")]
		public virtual string TarafMoghabel
		{
			get { return _TarafMoghabel; }
			set 
            {
                object oldValue = _TarafMoghabel;
                _TarafMoghabel = value;
                OnPropertyChanged("TarafMoghabel", oldValue, value);
            }
		}

		/// <summary>
		/// Nullable, so NoeSanadAvailable can tell an unset value from any defined NoeSanad value.
		/// </summary>
		private Nullable<NoeSanad> _NoeSanad;
		[EntityPropertyInfo(Name = "NoeSanad")]
		public virtual Nullable<NoeSanad> NoeSanad
		{
			get { return _NoeSanad; }
			set 
            {
                object oldValue = _NoeSanad;
                _NoeSanad = value;
                OnPropertyChanged("NoeSanad", oldValue, value);
            }
		}

		/// <summary>
		/// The ID checks compare with 0, matching the non-nullable int columns above.
		/// </summary>
		public virtual bool MoshtariIDAvailable
		{
			get { return MoshtariID != 0; }
		}

		public virtual bool TaminKonandehIDAvailable
		{
			get { return TaminKonandehID != 0; }
		}

		public virtual bool TarafAvalIDAvailable
		{
			get { return TarafAvalID != 0; }
		}

		public virtual bool TarafMoghabelIDAvailable
		{
			get { return TarafMoghabelID != 0; }
		}

		public virtual bool ShomarehSanadAvailable
		{
			get { return ShomarehSanad != 0; }
		}

		/// <summary>
		/// The string checks look only for null, so an empty name still reads as available.
		/// </summary>
		public virtual bool MoshtariAvailable
		{
			get { return Moshtari != null; }
		}

		public virtual bool TaminkonandehAvailable
		{
			get { return Taminkonandeh != null; }
		}

		public virtual bool TarafAvalAvailable
		{
			get { return TarafAval != null; }
		}

		public virtual bool TarafMoghabelAvailable
		{
			get { return TarafMoghabel != null; }
		}

		public virtual bool NoeSanadAvailable
		{
			get { return NoeSanad != null; }
		}

        #endregion

        #region Other Methods

        /// <summary>
        /// Returns the ID as decimal text, for example "15".
        /// </summary>
        public override string Identifier
        {
            get
            {
                return ID.ToString();
            }
        }
        #endregion

	}
}
