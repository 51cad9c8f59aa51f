/*
 * Extends Sanad with two required TarafHesab references and a typed view of the base rows. Each
 * reference setter stores the object and copies its ID into the matching nullable foreign key
 * property unless ForeignKeyInsertUpdate is set. It then validates the reference through
 * Validate_Entity and raises OnPropertyChanged. Radifha wraps base.Radifha as a list of
 * RadifSanadVojooh on first read, and can be assigned only while no wrapper exists yet.
 */
using System;
using System.Linq;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;
 
using Mercury.Framework;
using Mercury.Json.Serialization;
using Commons.Foundation;
using Commons.Reactive;

namespace Forooshgah {
  /// <summary>
  /// @brief  <see cref="Forooshgah.SanadVojooh:SanadVojooh.cs"/> .
  /// @file  Entities_Core/SanadVojooh.cs
  /// @class  Forooshgah.SanadVojooh
  /// @see:  Forooshgah.Sanad
  /// @see:  Forooshgah.RadifSanadVojooh
  /// </summary>
  [EntityInfo(Name = "SanadVojooh")]
  public class SanadVojooh : Sanad {
    //ORDERed-PROPERTY_REGION Begin1
    #region OrdeRED Property members
    private  TarafHesab _TarafAval;
    [EntityPropertyInfo(Name = "TarafAval", ManyToOneColumns= "TarafAvalID")]
    [Required]
    public virtual TarafHesab TarafAval 
    {
      get{return _TarafAval;} 
      set
      {
        object oldValue = _TarafAval;
        _TarafAval = value;
        // When ForeignKeyInsertUpdate is true the ID is left untouched. Otherwise a null reference
        // clears TarafAvalID and a non-null one copies its ID, all before validation and the
        // change notification run.
        if (!ForeignKeyInsertUpdate){
          if (_TarafAval != null)
            TarafAvalID = _TarafAval.ID;
          else
            TarafAvalID = null;
        }
        Validate_Entity("TarafAval", TarafAval);
        OnPropertyChanged("TarafAval", oldValue, value);
      } 
    }

    private  TarafHesab _TarafMoghabel;
    [EntityPropertyInfo(Name = "TarafMoghabel", ManyToOneColumns= "TarafMoghabelID")]
    [Required]
    public virtual TarafHesab TarafMoghabel 
    {
      get{return _TarafMoghabel;} 
      set
      {
        object oldValue = _TarafMoghabel;
        _TarafMoghabel = value;
        if (!ForeignKeyInsertUpdate){
          if (_TarafMoghabel != null)
            TarafMoghabelID = _TarafMoghabel.ID;
          else
            TarafMoghabelID = null;
        }
        Validate_Entity("TarafMoghabel", TarafMoghabel);
        OnPropertyChanged("TarafMoghabel", oldValue, value);
      } 
    }

    [EntityPropertyInfo(Name = "TarafAvalID", IsForeignKeyProperty=true)]
    public virtual int? TarafAvalID 
    {get; set;}

    [EntityPropertyInfo(Name = "TarafMoghabelID", IsForeignKeyProperty=true)]
    public virtual int? TarafMoghabelID 
    {get; set;}

    //ORDERed-COLLECTION_PROPERTY_REGION Begin1
    private  EList<RadifSanadVojooh> _Radifha;
    public virtual EList<RadifSanadVojooh> Radifha 
    {
      get
      {
        // Reading Radifha creates the wrapper, so any later assignment to the property throws;
        // assign it before the first read.
        if (_Radifha == null)
          _Radifha = base.Radifha.Cast<RadifSanadVojooh>(true);
        return _Radifha;
      } 
      set 
      {
        if (_Radifha != null)
          throw new ApplicationException("This property isn't updatable after initialization");
        _Radifha = value;
        // The new list is pushed down to base.Radifha as RadifSanad items, keeping the base rows
        // tied to the list assigned here.
        base.Radifha = (EList<RadifSanad>)_Radifha.OfType<RadifSanad>(false);
        OnCollectionChanged("Radifha", Radifha);
      }
    }
    //ORDERed-COLLECTION_PROPERTY_REGION End2
    #endregion OrdeRED Property members
    //ORDERed-PROPERTY_REGION End3
    //ORDERed-PROPERTY_REGION Begin4
    #region OrdeRED Property Available
    public virtual bool TarafAvalAvailable
    {
      get{return (TarafAval != null);}
    }
    public virtual bool TarafMoghabelAvailable
    {
      get{return (TarafMoghabel != null);}
    }
    #endregion OrdeRED Property Available
    //ORDERed-PROPERTY_REGION End5

    public SanadVojooh(){
    }

    //ORDERed-OVERRIDE BEGIN6
    #region OrdeRED Override Methods
    public override void Validate()
    {
      // Both references are checked again here, not only in their setters, so an object whose
      // references were never assigned is still validated.
      Validate_Entity("TarafAval", TarafAval);
      Validate_Entity("TarafMoghabel", TarafMoghabel);
      base.Validate();
    }
    #endregion OrdeRED Override Methods
    //ORDERed-OVERRIDE END7

  }//class
}//namespace
