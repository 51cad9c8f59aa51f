/*
 * Models a Jashnvareh with a required title, a required date range, a many-to-many list of
 * NoeForoosh and a one-to-many set of RadifJashnvareh rows. The rows live in PersistentRadifha,
 * the mapped list. They are exposed through Radifha, an EList wrapper built on first access. Its
 * ListChanged handler links each added row back to this parent and then calls the row's
 * AfterCreation. Validate checks the scalar fields and NoeForooshha before the base checks, and
 * GetCollections returns only PersistentRadifha.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Commons.Reactive;
using Mercury.Framework;
using Mercury.Framework.Expressions;

namespace Forooshgah
{
	[EntityInfo(Name="Jashnvareh")]
	public class Jashnvareh : EntityObject
	{
		private int _ID;
		[EntityPropertyInfo(Name="ID",Identifier=true)]
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		[Required]
		public override int ID {
			get {
				return this._ID;
			}
			set {
				var oldValue=this._ID;
				this._ID = value;
				this.OnPropertyChanged("ID", oldValue, value);
			}
		}
		
		private string _Onvan;
		[EntityPropertyInfo(Name="Onvan")]
		[Required]
		public virtual string Onvan {
			get {
				return this._Onvan;
			}
			set {
				var oldValue=this._Onvan;
				this._Onvan = value;
				// The value is stored before Validate_String runs, and notification follows
				// validation. Whatever the check does, the field already holds the new value.
				Validate_String("Onvan", value);
				this.OnPropertyChanged("Onvan", oldValue, value);
			}
		}
		
		private IList<NoeForoosh> _NoeForooshha = new List<NoeForoosh>();
		/// <summary>
		/// The relation table joins JashnvarehID to NoeForooshID. The setter replaces the list
		/// without any change notification.
		/// </summary>
		[EntityPropertyInfo(Name="NoeForooshha",ManyToMany=true,RelationTable="NoeForooshJashnvareh",ManyToManyColumns="NoeForooshID",KeyColumns="JashnvarehID")]
		[InverseProperty("NoeForooshJashnvareh")]
		public virtual IList<NoeForoosh> NoeForooshha
		{
			get {
				return this._NoeForooshha;
			}
			set {
				this._NoeForooshha = value;
			}
		}
		
		private DateTime? _AzTarikh;
		[EntityPropertyInfo(Name="AzTarikh")]
		[Required]
		public virtual DateTime? AzTarikh {
			get {
				return this._AzTarikh;
			}
			set {
				var oldValue=this._AzTarikh;
				this._AzTarikh = value;
				Validate_DateTime("AzTarikh", value);
				this.OnPropertyChanged("AzTarikh", oldValue, value);
			}
		}
		
		private DateTime? _TaTarikh;
		[EntityPropertyInfo(Name="TaTarikh")]
		[Required]
		public virtual DateTime? TaTarikh {
			get {
				return this._TaTarikh;
			}
			set {
				var oldValue=this._TaTarikh;
				this._TaTarikh = value;
				Validate_DateTime("TaTarikh", value);
				this.OnPropertyChanged("TaTarikh", oldValue, value);
			}
		}
		
		private IList<RadifJashnvareh> _PersistentRadifha = new List<RadifJashnvareh>();
		[EntityPropertyInfo(Name="Radifha",KeyColumns="JashnvarehID")]
		public virtual IList<RadifJashnvareh> PersistentRadifha
		{
			get {
				return this._PersistentRadifha;
			}
			set {
				this._PersistentRadifha = value;
			}
		}
		
		private EList<RadifJashnvareh> _Radifha;
		public virtual EList<RadifJashnvareh> Radifha {
			get {
				// Built lazily from PersistentRadifha and subscribed once. After this first read,
				// the setter below refuses any assignment, so even reading RadifhaAvailable locks
				// Radifha against replacement.
				if (this._Radifha==null) {
					this._Radifha = this.PersistentRadifha.ToEList(true);
					this._Radifha.ListChanged+=this.RadifhaChanged;
				}
				
				return this._Radifha;
			}
			set {
				if (this._Radifha!=null) 
					throw new ApplicationException("This property isn't updatable after initialization");
				this._Radifha = value;
				// PersistentRadifha is reassigned from the new EList, so the mapped property and
				// the wrapper both come from the same assignment before listeners are notified.
				this.PersistentRadifha = this._Radifha.OfType<RadifJashnvareh>(false);
				this._Radifha.ListChanged+=this.RadifhaChanged;
				this.OnCollectionChanged("Radifha", this.Radifha);
			}
		}
		
		private void RadifhaChanged(object sender, System.ComponentModel.ListChangedEventArgs args)
		{
			this.OnCollectionChanged("Radifha", this.Radifha);
			// Every change raises the collection notice. Only ItemAdded sets the new row's parent
			// reference under the name "Jashnvareh" and then calls AfterCreation; removals and
			// edits do neither.
			if (args.ListChangedType==System.ComponentModel.ListChangedType.ItemAdded) {
				this.UpdateCollectionReferenceToParent(this.Radifha, args.NewIndex, "Jashnvareh");
				this.Radifha[args.NewIndex].AfterCreation();
			}
		}
		
		public virtual bool OnvanAvailable
		{
			get {
				return this.Onvan != default(string);
			}
		}
		
		public virtual bool NoeForooshhaAvailable
		{
			get {
				return this.NoeForooshha.Count > 0;
			}
		}
		
		public virtual bool AzTarikhAvailable
		{
			get {
				return this.AzTarikh.HasValue;
			}
		}
		
		public virtual bool TaTarikhAvailable
		{
			get {
				return this.TaTarikh.HasValue;
			}
		}
		
		public virtual bool RadifhaAvailable
		{
			get {
				return this.Radifha.Count > 0;
			}
		}
		
		public override string Identifier {
			get {
				return ID.ToString();
			}
		}
		
		public Jashnvareh()
		{
			// Assigning through the setters runs Validate_DateTime and change notification for
			// each date. Afterwards TaTarikh equals AzTarikh.
			if (DefaultDate != null) {
				AzTarikh = DefaultDate;
				TaTarikh = DefaultDate;
			}
		}
		
		public override void Validate()
		{
			Validate_String("Onvan", Onvan);
			Validate("NoeForooshha", NoeForooshha);
			Validate_DateTime("AzTarikh", AzTarikh);
			Validate_DateTime("TaTarikh", TaTarikh);
			base.Validate();
		}

		public override List<IEnumerable> GetCollections()
		{
			// NoeForooshha is not in this list; only the one-to-many rows are returned.
			return new List<IEnumerable> {
				PersistentRadifha
			};
		}
	}
}
