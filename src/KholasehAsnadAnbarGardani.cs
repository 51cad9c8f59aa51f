/*
 * Carries one KholasehAsnadAnbarGardani row as a change-notifying entity; its EntityInfo attribute
 * also names the KholasehAsnadAnbarGardaniView view. Each setter stores the value and reports the
 * old and new value to OnPropertyChanged, and every field except ID has a read-only ...Available
 * flag. There are no reference properties, no foreign-key syncing and no Validate override.
 */
using Mercury.Framework;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    [EntityInfo(Name = "KholasehAsnadAnbarGardani", View = "KholasehAsnadAnbarGardaniView")]
    public class KholasehAsnadAnbarGardani : EntityObject
    {
        #region EntityProperties

        private int _ID;
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Required]
        public override int ID
        {
            get { return _ID; }
            set { var oldValue = this._ID; this._ID = value; OnPropertyChanged("ID", oldValue, value); }
        }

        /// <summary>
        /// AnbarID is a plain int rather than a nullable key with a navigation property, so nothing
        /// in this class keeps it in step with another object. DorehMaliID below is handled the
        /// same way.
        /// </summary>
        private int _AnbarID;
        [EntityPropertyInfo(Name = "AnbarID")]
        public virtual int AnbarID
        {
            get { return _AnbarID; }
            set { var oldValue = this._AnbarID; this._AnbarID = value; OnPropertyChanged("AnbarID", oldValue, value); }
        }
        /// <summary>
        /// Int flags compare with default(int), so a stored value of 0 reads as unavailable,
        /// exactly like a field that was never set.
        /// </summary>
        public virtual bool AnbarIDAvailable
        {
            get
            {
                return this.AnbarID != default(int);
            }
        }

        /// <summary>
        /// The string flag tests only for null, so an empty string is reported as available.
        /// </summary>
        private string _VazeyatAnbarGardani;
        [EntityPropertyInfo(Name = "VazeyatAnbarGardani")]
        public virtual string VazeyatAnbarGardani
        {
            get { return _VazeyatAnbarGardani; }
            set { var oldValue = this._VazeyatAnbarGardani; this._VazeyatAnbarGardani = value; OnPropertyChanged("VazeyatAnbarGardani", oldValue, value); }
        }
        public virtual bool VazeyatAnbarGardaniAvailable
        {
            get
            {
                return this.VazeyatAnbarGardani != null;
            }
        }

        private int _Doreh;
        [EntityPropertyInfo(Name = "Doreh")]
        public virtual int Doreh
        {
            get { return _Doreh; }
            set { var oldValue = this._Doreh; this._Doreh = value; OnPropertyChanged("Doreh", oldValue, value); }
        }
        public virtual bool DorehAvailable
        {
            get
            {
                return this.Doreh != default(int);
            }
        }

        /// <summary>
        /// TarikhShoroo and TarikhPayan are kept as strings, so this class does no parsing, format
        /// check or ordering check between them.
        /// </summary>
        private string _TarikhShoroo;
        [EntityPropertyInfo(Name = "TarikhShoroo")]
        public virtual string TarikhShoroo
        {
            get { return _TarikhShoroo; }
            set { var oldValue = this._TarikhShoroo; this._TarikhShoroo = value; OnPropertyChanged("TarikhShoroo", oldValue, value); }
        }
        public virtual bool TarikhShorooAvailable
        {
            get
            {
                return this.TarikhShoroo != null;
            }
        }

        private string _TarikhPayan;
        [EntityPropertyInfo(Name = "TarikhPayan")]
        public virtual string TarikhPayan
        {
            get { return _TarikhPayan; }
            set { var oldValue = this._TarikhPayan; this._TarikhPayan = value; OnPropertyChanged("TarikhPayan", oldValue, value); }
        }
        public virtual bool TarikhPayanAvailable
        {
            get
            {
                return this.TarikhPayan != null;
            }
        }

        /// <summary>
        /// Under the default(int) test, a TedadDafeShomaresh of 0 gives TedadDafeShomareshAvailable
        /// false and 1 gives true, so the flag cannot tell a stored zero from an unset field.
        /// </summary>
        private int _TedadDafeShomaresh;
        [EntityPropertyInfo(Name = "TedadDafeShomaresh")]
        public virtual int TedadDafeShomaresh
        {
            get { return _TedadDafeShomaresh; }
            set { var oldValue = this._TedadDafeShomaresh; this._TedadDafeShomaresh = value; OnPropertyChanged("TedadDafeShomaresh", oldValue, value); }
        }
        public virtual bool TedadDafeShomareshAvailable
        {
            get
            {
                return this.TedadDafeShomaresh != default(int);
            }
        }

        private int _DorehMaliID;
        [EntityPropertyInfo(Name = "DorehMaliID")]
        public virtual int DorehMaliID
        {
            get { return _DorehMaliID; }
            set { var oldValue = this._DorehMaliID; this._DorehMaliID = value; OnPropertyChanged("DorehMaliID", oldValue, value); }
        }
        public virtual bool DorehMaliIDAvailable
        {
            get
            {
                return this.DorehMaliID != default(int);
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public KholasehAsnadAnbarGardani()
            : base()
        {
        }

        #endregion



        #region PublicProperties

        /// <summary>
        /// Returns ID as text, so a new instance whose ID is still 0 gives "0".
        /// </summary>
        public override string Identifier
        {
            get { return this.ID.ToString(); }
        }

        #endregion
    }//end of KholasehAsnadAnbarGardani
}//end of Forooshgah
