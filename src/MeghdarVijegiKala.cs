/*
 * Joins a MeghdarVijegi value to a required Kala. Each reference setter copies the referenced ID
 * into its nullable foreign-key property, or null, unless ForeignKeyInsertUpdate is set. Only Kala
 * is validated, both in its setter and in Validate. MeghdarVijegi is optional here.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region MeghdarVijegiKala

    [EntityInfo(Name = "MeghdarVijegiKala")]
    public class MeghdarVijegiKala : EntityObject
    {
        public MeghdarVijegiKala()
            : base()
        {
        }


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
        /// Optional link. Nothing validates it in this class.
        /// </summary>
        private MeghdarVijegi _MeghdarVijegi;
        [EntityPropertyInfo(Name = "MeghdarVijegi", ManyToOneColumns = "MeghdarVijegiID")]
        public virtual MeghdarVijegi MeghdarVijegi
        {
            get { return _MeghdarVijegi; }
            set
            {
                object oldValue = _MeghdarVijegi;
                _MeghdarVijegi = value;
                // With ForeignKeyInsertUpdate set, MeghdarVijegiID is left unchanged.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_MeghdarVijegi != null)
                        MeghdarVijegiID = _MeghdarVijegi.ID;
                    else
                        MeghdarVijegiID = null;
                }
                OnPropertyChanged("MeghdarVijegi", oldValue, value);
            }
        }

        private Kala _Kala;
        [EntityPropertyInfo(Name = "Kala", ManyToOneColumns = "KalaID")]
        [Required]
        public virtual Kala Kala
        {
            get { return _Kala; }
            set
            {
                object oldValue = _Kala;
                _Kala = value;
                // The same key sync as for MeghdarVijegi. A null Kala clears KalaID only when
                // ForeignKeyInsertUpdate is false.
                if (!ForeignKeyInsertUpdate)
                {
                    if (_Kala != null)
                        KalaID = _Kala.ID;
                    else
                        KalaID = null;
                }
                // The check runs after the key sync and before the change notification.
                Validate_Entity("Kala", this.Kala);
                OnPropertyChanged("Kala", oldValue, value);
            }
        }

        /// <summary>
        /// Foreign keys that the reference setters fill in. They can be set on their own, without
        /// loading the objects.
        /// </summary>
        [EntityPropertyInfo(Name = "MeghdarVijegiID", IsForeignKeyProperty = true)]
        public virtual int? MeghdarVijegiID { get; set; }

        [EntityPropertyInfo(Name = "KalaID", IsForeignKeyProperty = true)]
        public virtual int? KalaID { get; set; }


        #endregion Properties

        #region Relational Properties

        public virtual Boolean MeghdarVijegiAvailable
        {
            get
            {
                return (MeghdarVijegi != null);
            }
        }

        public virtual Boolean KalaAvailable
        {
            get
            {
                return (Kala != null);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties

        public override string Identifier
        {
            get
            {
                { return ID.ToString(); }
            }
        }
        #endregion Fixed Properties

        #region Overridden Methods

        /// <summary>
        /// Checks Kala again at full validation, because an entity built without going through the
        /// Kala setter would otherwise skip the check.
        /// </summary>
        public override void Validate()
        {
            Validate_Entity("Kala", this.Kala);
            base.Validate();
        }
        #endregion Overridden Methods

    }
    #endregion
}
