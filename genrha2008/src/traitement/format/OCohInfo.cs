/*
 * Carries one record's identifier, birth date, sex and reference date as strings behind plain
 * get/set properties.
 */
namespace traitement.format
{
  public class OCohInfo
  {
    /// <summary>
    /// Every field starts empty, so a property that was never set reads as an empty string rather
    /// than null.
    /// </summary>
    private string sIdentifiant = "";
    private string sDateNaissance = "";
    private string sSexe = "";
    private string sDateReference = "";
    public string sID
    {
      get { return sIdentifiant; }
      set { sIdentifiant = value; }
    }
    public string DateNaissance
    {
      get { return sDateNaissance; }
      set { sDateNaissance = value; }
    }
    public string Sexe
    {
      get { return sSexe; }
      set { sSexe = value; }
    }
    public string DateReference
    {
      get { return sDateReference; }
      set { sDateReference = value; }
    }
  }
}
