/*
 * Extends MahalJoghrafiaei with an optional link to an Ostan, kept together with its OstanID
 * foreign key. The setter copies the ID unless ForeignKeyInsertUpdate is set and then raises
 * OnPropertyChanged.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;
 
using Mercury.Framework;
using Mercury.Json.Serialization;
using Commons.Foundation;

namespace Forooshgah {
  /// <summary>
  /// @brief  <see cref="Forooshgah.Shahr:Shahr.cs"/> .
  /// @file  Entities_Helpers/Shahr.cs
  /// @class  Forooshgah.Shahr
  /// @see:  Forooshgah.MahalJoghrafiaei
  /// </summary>
  [EntityInfo(Name = "Shahr")]
  public class Shahr : MahalJoghrafiaei {
    //ORDERed-PROPERTY_REGION Begin1
    #region OrdeRED Property members
    private  Ostan _Ostan;
    [EntityPropertyInfo(Name = "Ostan", ManyToOneColumns= "OstanID")]
    public virtual Ostan Ostan 
    {
      get{return _Ostan;} 
      set
      {
        object oldValue = _Ostan;
        _Ostan = value;
        // Assigning null clears OstanID. Unlike the required references in SanadVojooh, this
        // setter calls no Validate_Entity, so an empty Ostan is accepted.
        if (!ForeignKeyInsertUpdate){
          if (_Ostan != null)
            OstanID = _Ostan.ID;
          else
            OstanID = null;
        }
        OnPropertyChanged("Ostan", oldValue, value);
      } 
    }

    [EntityPropertyInfo(Name = "OstanID", IsForeignKeyProperty=true)]
    public virtual int? OstanID 
    {get; set;}

    #endregion OrdeRED Property members
    //ORDERed-PROPERTY_REGION End2
    //ORDERed-PROPERTY_REGION Begin3
    #region OrdeRED Property Available
    public virtual bool OstanAvailable
    {
      // Availability tests the object reference, not OstanID, so a row with an ID but no loaded
      // Ostan reports false.
      get{return (this.Ostan != null);}
    }
    #endregion OrdeRED Property Available
    //ORDERed-PROPERTY_REGION End4

    public Shahr(){
    }
  }//class
}//namespace
