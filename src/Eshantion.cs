/*
 * Extends the RadifJashnvareh row with a decimal amount and a Kala reference. The reference is
 * kept both as an object and as a nullable KalayeEshantionID foreign key, and the reference's
 * setter keeps the two in step.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Reactive;
using Mercury.Framework;
using Mercury.Framework.Expressions;

namespace Forooshgah
{
	[EntityInfo(Name="Eshantion")]
	public class Eshantion : RadifJashnvareh
	{
		private decimal _AzMablaghFactor;
		[EntityPropertyInfo(Name="AzMablaghFactor")]
		public virtual decimal AzMablaghFactor {
			get {
				return this._AzMablaghFactor;
			}
			set {
				var oldValue=this._AzMablaghFactor;
				this._AzMablaghFactor = value;
				this.OnPropertyChanged("AzMablaghFactor", oldValue, value);
			}
		}
		
		private Kala _KalayeEshantion;
		[EntityPropertyInfo(Name="KalayeEshantion",ManyToOneColumns="KalayeEshantionID")]
		public virtual Kala KalayeEshantion {
			get {
				return this._KalayeEshantion;
			}
			set {
				var oldValue=this._KalayeEshantion;
				this._KalayeEshantion = value;
				// Unless the base ForeignKeyInsertUpdate flag is set, assigning a Kala copies its
				// ID into KalayeEshantionID, and null clears it. Setting KalayeEshantionID
				// directly never updates KalayeEshantion.
				if (!ForeignKeyInsertUpdate) {
					this.KalayeEshantionID = value==null ? (int?) null : value.ID;
				}
				this.OnPropertyChanged("KalayeEshantion", oldValue, value);
			}
		}
		
		[EntityPropertyInfo(Name="KalayeEshantionID",IsForeignKeyProperty=true)]
		public virtual int? KalayeEshantionID {get;set;}
		
		public virtual bool AzMablaghFactorAvailable
		{
			get {
				return this.AzMablaghFactor != default(decimal);
			}
		}
		
		public virtual bool KalayeEshantionAvailable
		{
			get {
				// True only when a Kala object is attached; a KalayeEshantionID with no loaded
				// object still reads false.
				return this.KalayeEshantion != default(Kala);
			}
		}

		public Eshantion()
		{
		}
	}
}
