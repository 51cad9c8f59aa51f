/*
 * Sale-document entity derived from SanadKala, with its mapping declared through EntityInfo and
 * EntityPropertyInfo attributes. Each property setter stores the new value and raises
 * OnPropertyChanged with the old and new values. The three reference setters also copy the related
 * entity's ID into the matching ID property unless ForeignKeyInsertUpdate is set. Radifha exposes
 * the base class's rows under the RadifSanadForoosh type. AfterCreation fills a default
 * NoeForoosh, Copy carries the header references from one document to another, and Validate checks
 * the two required references before running base validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons.Database.Query;
using Mercury.Framework;
using Commons.Reactive;
using NHibernate.Type;
using NHibernate.Criterion;
using System.ComponentModel.DataAnnotations;
using Commons.Foundation;
using Commons.Database;
using System.Reflection;

namespace Forooshgah
{
	[EntityInfo(Name = "SanadForoosh")]
	public class SanadForoosh : SanadKala
	{
		#region Properties

		private TarafHesab _Moshtari;
		private NoeForoosh _NoeForoosh;
		private Karmand _Forooshandeh;
		private decimal _JarimehDirkard;
		private string _ShomarehMaliati;
		private string _CodeZedeJal;
		private long _SerialSanadForShomarehMaliati;
		private DateTime? _TarikhTahvil;
		private bool? _DarEntezarPardakht;
		private bool? _Biroonbar;
		private EList<RadifSanadForoosh> _Radifha;

		#region Navigational Properties

		[EntityPropertyInfo(Name = "Moshtari", ManyToOneColumns = "MoshtariID"), Required]
		public virtual TarafHesab Moshtari
		{
			get { return _Moshtari; }
			set
			{
				var old = _Moshtari;
				_Moshtari = value;
				// When ForeignKeyInsertUpdate is true, MoshtariID is not touched and keeps its
				// earlier value. Otherwise, assigning null also clears MoshtariID.
				if (!ForeignKeyInsertUpdate)
				{
					if (_Moshtari != null)
						MoshtariID = _Moshtari.ID;
					else
						MoshtariID = null;
				}
				// Validation runs on the new value after the ID is synced and before listeners are
				// notified.
				Validate_Entity("Moshtari", Moshtari);
				OnPropertyChanged("Moshtari", old, value);
			}
		}
		[EntityPropertyInfo(Name = "NoeForoosh", ManyToOneColumns = "NoeForooshID"), Required]
		public virtual NoeForoosh NoeForoosh
		{
			get { return _NoeForoosh; }
			set
			{
				var old = _NoeForoosh;
				_NoeForoosh = value;
				if (!ForeignKeyInsertUpdate)
				{
					if (_NoeForoosh != null)
						NoeForooshID = _NoeForoosh.ID;
					else
						NoeForooshID = null;
				}
				Validate_Entity("NoeForoosh", NoeForoosh);
				OnPropertyChanged("NoeForoosh", old, value);
			}
		}
		/// <summary>
		/// Unlike Moshtari and NoeForoosh, this reference has no Required attribute and no
		/// Validate_Entity call, and Validate does not check it, so it may stay null.
		/// </summary>
		[EntityPropertyInfo(Name = "Forooshandeh", ManyToOneColumns = "ForooshandehID")]
		public virtual Karmand Forooshandeh
		{
			get { return _Forooshandeh; }
			set
			{
				var old = _Forooshandeh;
				_Forooshandeh = value;
				if (!ForeignKeyInsertUpdate)
				{
					if (_Forooshandeh != null)
						ForooshandehID = _Forooshandeh.ID;
					else
						ForooshandehID = null;
				}
				OnPropertyChanged("Forooshandeh", old, value);
			}
		}

		#endregion
		#region Other Properties

		/// <summary>
		/// These ID properties are plain auto-properties without change notification. They are kept
		/// in step by the reference setters above.
		/// </summary>
		[EntityPropertyInfo(Name = "MoshtariID", IsForeignKeyProperty = true)]
		public virtual int? MoshtariID { get; set; }
		[EntityPropertyInfo(Name = "NoeForooshID", IsForeignKeyProperty = true)]
		public virtual int? NoeForooshID { get; set; }
		[EntityPropertyInfo(Name = "ForooshandehID", IsForeignKeyProperty = true)]
		public virtual int? ForooshandehID { get; set; }
		/// <summary>
		/// A decimal defaults to 0, and JarimehDirkardAvailable treats 0 as not set.
		/// </summary>
		[EntityPropertyInfo(Name = "JarimehDirkard")]
		public virtual decimal JarimehDirkard
		{
			get { return _JarimehDirkard; }
			set
			{
				var old = _JarimehDirkard;
				_JarimehDirkard = value;
				OnPropertyChanged("JarimehDirkard", old, value);
			}
		}

		[EntityPropertyInfo(Name = "ShomarehMaliati")]
		public virtual string ShomarehMaliati
		{
			get { return _ShomarehMaliati; }
			set
			{
				var old = _ShomarehMaliati;
				_ShomarehMaliati = value;
				OnPropertyChanged("ShomarehMaliati", old, value);
			}
		}

		[EntityPropertyInfo(Name = "CodeZedeJal")]
		public virtual string CodeZedeJal
		{
			get { return _CodeZedeJal; }
			set
			{
				var old = _CodeZedeJal;
				_CodeZedeJal = value;
				OnPropertyChanged("CodeZedeJal", old, value);
			}
		}

		[EntityPropertyInfo(Name = "SerialSanadForShomarehMaliati")]
		public virtual long SerialSanadForShomarehMaliati
		{
			get { return _SerialSanadForShomarehMaliati; }
			set
			{
				var old = _SerialSanadForShomarehMaliati;
				_SerialSanadForShomarehMaliati = value;
				OnPropertyChanged("SerialSanadForShomarehMaliati", old, value);
			}
		}

		[EntityPropertyInfo(Name = "TarikhTahvil")]
		public virtual DateTime? TarikhTahvil
		{
			get { return _TarikhTahvil; }
			set
			{
				var old = _TarikhTahvil;
				_TarikhTahvil = value;
				OnPropertyChanged("TarikhTahvil", old, value);
			}
		}

		[EntityPropertyInfo(Name = "DarEntezarPardakht")]
		public virtual bool? DarEntezarPardakht
		{
			get { return _DarEntezarPardakht; }
			set
			{
				var old = _DarEntezarPardakht;
				_DarEntezarPardakht = value;
				OnPropertyChanged("DarEntezarPardakht", old, value);
			}
		}

		[EntityPropertyInfo(Name = "Biroonbar")]
		public virtual bool? Biroonbar
		{
			get { return _Biroonbar; }
			set
			{
				var old = _Biroonbar;
				_Biroonbar = value;
				OnPropertyChanged("Biroonbar", old, value);
			}
		}

		#endregion
		#region Collections

		public virtual EList<RadifSanadForoosh> Radifha
		{
			get
			{
				// The typed list is built on the first read from base.Radifha and then cached in
				// _Radifha.
				if (_Radifha == null) _Radifha = base.Radifha.Cast<RadifSanadForoosh>(true);
				return _Radifha;
			}
			set
			{
				// The setter only works while _Radifha is null. A single earlier read of Radifha
				// fills the cache through the getter, so any later assignment throws.
				if (_Radifha != null)
					throw new ApplicationException("This property isn't updatable after initialization");
				_Radifha = value;
				// Points base.Radifha at the assigned list under the RadifSanadKala element type,
				// so base-class code works with the newly assigned rows.
				base.Radifha = _Radifha.OfType<RadifSanadKala>(false);
				OnCollectionChanged("Radifha", Radifha);
			}
		}

		#endregion



		#endregion

		#region Constructors

		public SanadForoosh()
		{
			// Without a DefaultDate, TarikhTahvil stays null. With one, the setter runs during
			// construction and raises OnPropertyChanged.
			if (DefaultDate.HasValue) {
				TarikhTahvil = DefaultDate;
			}
		}

		#endregion

		#region Base Method Overrides

		#region AfterCreation
		public override void AfterCreation()
		{
			base.AfterCreation();
			if (NoeForoosh == null)
			{
				// Runs only when no NoeForoosh was set, so a value assigned earlier is kept. The
				// setter then syncs NoeForooshID and validates.
				NoeForoosh = ForooshgahContext.DefaultNoeForoosh.Where(noeForoosh => noeForoosh.ID == 1).GetResult();
			}
		#region Custom Code (AfterCreation)
		#endregion // Custom Code (AfterCreation)

		}
		#endregion // AfterCreation

		#region SetBahayeVahedBaseOnNoeForoosh
		public virtual decimal SetBahayeVahedBaseOnNoeForoosh(NoeForoosh noeForoosh, Kala kala)
		{
		#region Custom Code (SetBahayeVahedBaseOnNoeForoosh.Check)
		#endregion // Custom Code (SetBahayeVahedBaseOnNoeForoosh.Check)

		#region Custom Code (SetBahayeVahedBaseOnNoeForoosh.Pre)
		#endregion // Custom Code (SetBahayeVahedBaseOnNoeForoosh.Pre)

			// Looks up, by reflection, the public property of kala's runtime type whose name
			// equals noeForoosh.NoeGheymat.ToString(), and returns its value as a decimal. For
			// example, if that string is "P", the result is kala.P. If the property's value is
			// null, Convert.ToDecimal returns 0. If no property matches, FirstOrDefault yields
			// null and GetValue throws NullReferenceException.
			return Convert.ToDecimal(kala.GetType().GetProperties().
			                         FirstOrDefault(info => info.Name == noeForoosh.NoeGheymat.ToString()).GetValue(kala));

		#region Custom Code (SetBahayeVahedBaseOnNoeForoosh.Post)
		#endregion // Custom Code (SetBahayeVahedBaseOnNoeForoosh.Post)

		}
		#endregion // SetBahayeVahedBaseOnNoeForoosh

		#region Copy
		protected override void Copy<TSourceRadif, TTargetRadif>(SanadKala target, SanadKala source, Action<TSourceRadif, TTargetRadif> changeRadif = null)
		{
		#region Custom Code (Copy.Check)
		#endregion // Custom Code (Copy.Check)

		#region Custom Code (Copy.Pre)
		#endregion // Custom Code (Copy.Pre)

			// The base copy runs first, then the header references are taken from source. Both
			// documents must be SanadForoosh: a different target makes the `as` yield null and the
			// next line throw, and a different source makes the cast throw InvalidCastException.
			base.Copy(target, source, changeRadif);
			SanadForoosh sanadForoosh = target as SanadForoosh;
			// The references themselves are assigned, not cloned, and going through the setters
			// keeps the target's ID properties in step.
			sanadForoosh.Moshtari = ((SanadForoosh) source).Moshtari;
			sanadForoosh.NoeForoosh = ((SanadForoosh) source).NoeForoosh;
			sanadForoosh.KerayehHaml = ((SanadForoosh) source).KerayehHaml;
			sanadForoosh.Forooshandeh = ((SanadForoosh) source).Forooshandeh;
#region Custom Code (Copy.Post)
#endregion // Custom Code (Copy.Post)

		}
		#endregion // Copy

		#region BeforeConfirmOverride
		/// <summary>
		/// The body holds only empty custom regions and makes no call to base.BeforeConfirm.
		/// </summary>
		public override void BeforeConfirm()
		{
		#region Custom Code (BeforeConfirmOverride.Check)
		#endregion // Custom Code (BeforeConfirmOverride.Check)

		#region Custom Code (BeforeConfirmOverride.Pre)
		#endregion // Custom Code (BeforeConfirmOverride.Pre)

#region Custom Code (BeforeConfirmOverride.Post)
#endregion // Custom Code (BeforeConfirmOverride.Post)

		}
		#endregion // BeforeConfirmOverride

		#region Validate
		public override void Validate()
		{
		#region Custom Code (Validate.Check)
		#endregion // Custom Code (Validate.Check)

		#region Custom Code (Validate.Pre)
		#endregion // Custom Code (Validate.Pre)

			// The required references are checked again here because the setters only validate on
			// assignment, so a reference that was never assigned is caught only here.
			Validate_Entity("Moshtari", Moshtari);
			Validate_Entity("NoeForoosh", NoeForoosh);
			base.Validate();
		#region Custom Code (Validate.Post)
		#endregion // Custom Code (Validate.Post)

		}
		#endregion // Validate

		#region CalculatePropertiesPartial
		protected override void CalculatePropertiesPartial(string changedPropertyName)
		{
			// While DisableCalculateProperties is set, the method returns before its custom
			// region.
			if (DisableCalculateProperties)
				return;
		#region Custom Code (CalculatePropertiesPartial.Check)
		#endregion // Custom Code (CalculatePropertiesPartial.Check)

		}
		#endregion // CalculatePropertiesPartial

		#endregion // BaseMethodOverride

		#region Partial Properties

		/// <summary>
		/// The reference and nullable flags test for null, so an empty ShomarehMaliati or
		/// CodeZedeJal string still counts as available.
		/// </summary>
		public virtual bool MoshtariAvailable
		{
			get { return Moshtari != null; }
		}

		public virtual bool NoeForooshAvailable
		{
			get { return NoeForoosh != null; }
		}

		public virtual bool ForooshandehAvailable
		{
			get { return Forooshandeh != null; }
		}

		public virtual bool JarimehDirkardAvailable
		{
			get { return JarimehDirkard != default(decimal); }
		}

		public virtual bool ShomarehMaliatiAvailable
		{
			get { return ShomarehMaliati != null; }
		}

		public virtual bool CodeZedeJalAvailable
		{
			get { return CodeZedeJal != null; }
		}

		public virtual bool SerialSanadForShomarehMaliatiAvailable
		{
			// As with JarimehDirkard, a serial of 0 is reported as not available.
			get { return SerialSanadForShomarehMaliati != default(long); }
		}

		public virtual bool TarikhTahvilAvailable
		{
			get { return TarikhTahvil != null; }
		}

		public virtual bool DarEntezarPardakhtAvailable
		{
			get { return DarEntezarPardakht != null; }
		}

		public virtual bool BiroonbarAvailable
		{
			get { return Biroonbar != null; }
		}

		#endregion

		#region FetchPath

		/// <summary>
		/// A new list is built on each call, so a caller can change its copy without affecting
		/// later calls.
		/// </summary>
		[FetchPath]
		public static List<string> GetFetchPath()
		{
			return new List<string>()
			       	{
			       		"PersistentRadifha", 
						"Moshtari", 
						"TaminKonandeh", "NoeForoosh", 
						"TarafHesab"
			       	};
		}

		#endregion
	}
}
