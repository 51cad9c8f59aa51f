/*
 * Represents the entity registered as SoodBeTafkikTarafHesab over the view
 * SoodBeTafkikTarafHesabView, with an identity ID, an integer TarafHesabID, four text columns and
 * an integer Sood. Each setter stores the new value and then hands the name, old value and new
 * value to the inherited OnPropertyChanged. The Available properties are computed on each read and
 * treat 0 and null as absent. Unlike SoodBeTafkikKala, this class has no constructor, so no column
 * is seeded on creation.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;

namespace Forooshgah
{
    #region class SoodBeTafkikTarafHesab
    [EntityInfo(Name = "SoodBeTafkikTarafHesab", View = "SoodBeTafkikTarafHesabView")]
    public class SoodBeTafkikTarafHesab : EntityObject
    {
        #region public Int32 ID
        /// <summary>
        /// Backing field for ID; an unsaved instance keeps 0 here, so Identifier returns "0" until
        /// the database assigns an identity value on insert.
        /// </summary>
        private Int32 _ID = default(Int32);
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        public override Int32 ID
        {
            get { return this._ID; }
            set
            {
                var old = _ID;
                this._ID = value;
                this.OnPropertyChanged("ID", old, value);
            }
        }
        #endregion

        #region public Int32 TarafHesabID
        /// <summary>
        /// TarafHesabID is spelled with an uppercase D here, while SoodBeTafkikKala uses
        /// TarafHesabId; the name strings in the attribute and in OnPropertyChanged follow each
        /// spelling exactly.
        /// </summary>
        private Int32 _TarafHesabID = default(Int32);
        [EntityPropertyInfo(Name = "TarafHesabID")]
        public virtual Int32 TarafHesabID
        {
            get { return this._TarafHesabID; }
            set
            {
                var old = _TarafHesabID;
                this._TarafHesabID = value;
                this.OnPropertyChanged("TarafHesabID", old, value);
            }
        }
        #endregion

        #region public String Nam
        /// <summary>
        /// Nam, NamKhanevadegi, Telephone and TelephoneHamrah have setters with no validation, and
        /// their Available properties are false only for null, so an empty string is stored and
        /// reported as available.
        /// </summary>
        private String _Nam;
        [EntityPropertyInfo(Name = "Nam")]
        public virtual String Nam
        {
            get { return this._Nam; }
            set
            {
                var old = _Nam;
                this._Nam = value;
                this.OnPropertyChanged("Nam", old, value);
            }
        }
        #endregion

        #region public String NamKhanevadegi
        private String _NamKhanevadegi;
        [EntityPropertyInfo(Name = "NamKhanevadegi")]
        public virtual String NamKhanevadegi
        {
            get { return this._NamKhanevadegi; }
            set
            {
                var old = _NamKhanevadegi;
                this._NamKhanevadegi = value;
                this.OnPropertyChanged("NamKhanevadegi", old, value);
            }
        }
        #endregion

        #region public String Telephone
        private String _Telephone;
        [EntityPropertyInfo(Name = "Telephone")]
        public virtual String Telephone
        {
            get { return this._Telephone; }
            set
            {
                var old = _Telephone;
                this._Telephone = value;
                this.OnPropertyChanged("Telephone", old, value);
            }
        }
        #endregion

        #region public String TelephoneHamrah
        private String _TelephoneHamrah;
        [EntityPropertyInfo(Name = "TelephoneHamrah")]
        public virtual String TelephoneHamrah
        {
            get { return this._TelephoneHamrah; }
            set
            {
                var old = _TelephoneHamrah;
                this._TelephoneHamrah = value;
                this.OnPropertyChanged("TelephoneHamrah", old, value);
            }
        }
        #endregion

        #region public Int32 Sood
        /// <summary>
        /// Sood is an Int32, unlike the Decimal columns of SoodBeTafkikKala, so it cannot hold
        /// fractions, and assigning a decimal to it needs an explicit conversion.
        /// </summary>
        private Int32 _Sood = default(Int32);
        [EntityPropertyInfo(Name = "Sood")]
        public virtual Int32 Sood
        {
            get { return this._Sood; }
            set
            {
                var old = _Sood;
                this._Sood = value;
                this.OnPropertyChanged("Sood", old, value);
            }
        }
        #endregion

        #region public virtual Boolean TarafHesabIDAvailable
        public virtual Boolean TarafHesabIDAvailable
        {
            get { return TarafHesabID != 0; }
        }
        #endregion

        #region public virtual Boolean NamAvailable
        public virtual Boolean NamAvailable
        {
            get { return Nam != null; }
        }
        #endregion

        #region public virtual Boolean NamKhanevadegiAvailable
        public virtual Boolean NamKhanevadegiAvailable
        {
            get { return NamKhanevadegi != null; }
        }
        #endregion

        #region public virtual Boolean TelephoneAvailable
        public virtual Boolean TelephoneAvailable
        {
            get { return Telephone != null; }
        }
        #endregion

        #region public virtual Boolean TelephoneHamrahAvailable
        public virtual Boolean TelephoneHamrahAvailable
        {
            get { return TelephoneHamrah != null; }
        }
        #endregion

        #region public virtual Boolean SoodAvailable
        public virtual Boolean SoodAvailable
        {
            // A Sood of 0 reports false even when 0 is the stored result, and a negative value
            // reports true.
            get { return Sood != 0; }
        }
        #endregion

        #region public override String Identifier
        public override String Identifier
        {
            // Returns ID as text on each read rather than caching it.
            get { return this.ID.ToString(); }
        }
        #endregion
    }
    #endregion
}
