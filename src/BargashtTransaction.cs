/*
 * Entity pairing a Chek with a TarikhBargasht date. On confirmation it looks up a receipt that
 * took in that cheque, sets the cheque's MahalChek to that receipt's TarafAval, and then reports
 * the cheque as changed. Property setters raise change notifications with old and new values. The
 * date is checked by Validate_DateTime both when set and in Validate, and new instances start from
 * DefaultDate when it is non-null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Mercury.Framework;

namespace Forooshgah
{
    [EntityInfo(Name = "BargashtTransaction")]
    public class BargashtTransaction : EntityObject
    {
        private int _ID;
        private DateTime? _TarikhBargasht;
        private Chek _Chek;


        public override void AfterConfirm()
        {
            // Chek must be set before confirming, since Chek.ID is read directly.
            base.AfterConfirm();
            // Only cheque rows on Daryaft or DaryaftAzMoshtari documents count, and the first
            // match is used. Without a match MahalChek is left unchanged, but
            // OnRelatedEntityChanged still fires.
            var daryaftPardakhtChek =
                ForooshgahContext.DaryaftPardakhtChekWithoutFetch.FirstOrDefault(daryaftPardakht =>
                    daryaftPardakht.ChekID == Chek.ID &&
                    (daryaftPardakht.Sanad.NoeSanad == NoeSanad.Daryaft ||
                     daryaftPardakht.Sanad.NoeSanad == NoeSanad.DaryaftAzMoshtari));
            if (daryaftPardakhtChek != null)
            {
                var sanadID = daryaftPardakhtChek.Sanad.ID;
                // The Daryaft is loaded by the matched document's ID; First throws if none has it.
                var daryaft = ForooshgahContext.Daryaft.First(sanad => sanad.ID == sanadID);
                Chek.MahalChek = daryaft.TarafAval;
            }

            OnRelatedEntityChanged(Chek);
        }

        /// <summary>
        ///   شماره شماره
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [EntityPropertyInfo(Name = "ID", Identifier = true)]
        [Required]
        public override int ID
        {
            get => _ID;
            set
            {
                object oldValue = _ID;
                _ID = value;
                OnPropertyChanged("ID", oldValue, value);
            }
        }

        /// <summary>
        ///   تاریخ برگشت
        /// </summary>
        [EntityPropertyInfo(Name = "TarikhBargasht")]
        [Required]
        public virtual DateTime? TarikhBargasht
        {
            get => _TarikhBargasht;
            set
            {
                object oldValue = _TarikhBargasht;
                _TarikhBargasht = value;
                Validate_DateTime("TarikhBargasht", TarikhBargasht);
                OnPropertyChanged("TarikhBargasht", oldValue, value);
            }
        }

        /// <summary>
        ///   چک
        /// </summary>
        [EntityPropertyInfo(Name = "Chek", ManyToOneColumns = "ChekID")]
        public virtual Chek Chek
        {
            get => _Chek;
            set
            {
                object oldValue = _Chek;
                _Chek = value;
                // ChekID follows the object unless ForeignKeyInsertUpdate is set; a null Chek
                // clears ChekID.
                if (!ForeignKeyInsertUpdate)
                    ChekID = _Chek == null ? (int?)null : _Chek.ID;
                OnPropertyChanged("Chek", oldValue, value);
            }
        }

        /// <summary>
        ///   شماره چک
        /// </summary>
        [EntityPropertyInfo(Name = "ChekID", IsForeignKeyProperty = true)]
        public virtual int? ChekID { get; set; }

        /// <summary>
        ///   فعال بودن تاریخ برگشت
        /// </summary>
        public virtual bool TarikhBargashtAvailable => TarikhBargasht.HasValue;

        /// <summary>
        ///   فعال بودن شماره چک
        /// </summary>
        public virtual bool ChekAvailable => Chek != null;

        /// <summary>
        ///   شناسه شماره
        /// </summary>
        public override string Identifier => ID.ToString();

        public BargashtTransaction()
        {
            // DefaultDate, when present, prefills the date through the setter, so it is validated
            // and notified as well.
            if (DefaultDate != null)
            {
                TarikhBargasht = DefaultDate;
            }
        }

        public override void Validate()
        {
            // The date is checked before base validation runs.
            Validate_DateTime("TarikhBargasht", TarikhBargasht);
            base.Validate();
        }
    }
}
