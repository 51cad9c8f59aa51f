/*
 * A named attribute entity whose required Onvan also serves as its Title. The Onvan setter
 * validates the value, raises the notification, and then copies the same value to the sister
 * entity when there is one, so both copies keep matching titles. VijegiSisterEntity reads and
 * writes the inherited SisterEntity as a Vijegi.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Mercury.Framework;
using System.ComponentModel.DataAnnotations.Schema;

namespace Forooshgah
{
    #region Vijegi

    [EntityInfo(Name = "Vijegi")]
    public class Vijegi : EntityObject
    {
        public Vijegi()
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

        private string _Onvan;
        [EntityPropertyInfo(Name = "Onvan", IsTitleProperty = true)]
        [Required]
        public virtual string Onvan
        {
            get { return _Onvan; }
            set
            {
                object oldValue = _Onvan;
                _Onvan = value;
                // The check runs on every assignment, before listeners are notified.
                Validate_String("Onvan", this.Onvan);
                OnPropertyChanged("Onvan", oldValue, value);
                // The sister entity is updated after this entity's own notification. Its Onvan
                // setter runs its own validation and its own notification, and also its own sister
                // copy if it has one.
                if (SisterEntity != null)
                    VijegiSisterEntity.Onvan = value;
            }
        }


        #endregion Properties

        #region Relational Properties

        public virtual Boolean OnvanAvailable
        {
            get
            {
                return (Onvan != null);
            }
        }

        #endregion Relational Properties

        #region Fixed Properties
        /// <summary>
        /// Title returns Onvan as it is, so null is possible until Onvan is set.
        /// </summary>
        public override string Title
        {
            get { return Onvan; }
        }

        /// <summary>
        /// A typed wrapper with no field of its own: the get casts SisterEntity, which throws if it
        /// holds a different type, and the set stores the value straight into SisterEntity.
        /// </summary>
        public virtual Vijegi VijegiSisterEntity
        {
            get
            {
                return (Vijegi)SisterEntity;
            }
            set
            {
                SisterEntity = value;
            }
        }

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
        /// Re-checks Onvan so that a value never assigned through its setter is still validated,
        /// then runs the base checks.
        /// </summary>
        public override void Validate()
        {
            Validate_String("Onvan", this.Onvan);
            base.Validate();
        }
        #endregion Overridden Methods

    }
    #endregion
}
