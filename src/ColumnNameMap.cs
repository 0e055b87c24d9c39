using System;
using System.Collections;

namespace VelviBex
{
    public class ColumnNameMap : DictionaryBase
    {
        public ColumnNameMap()
        {

        }

        public void AddDefaultKeyValuePairs()
        {
            //Add a new key-value pair to the DictionaryBase instance
            Dictionary.Add((object)128, "numCniContrat");
            Dictionary.Add((object)129, "numCompteClient");
            Dictionary.Add((object)130, "libelleOffreTelebalanceRapport");
            Dictionary.Add((object)131, "codeDossier");
            Dictionary.Add((object)132, "codePointFacturationMalin");
            Dictionary.Add((object)133, "prmIdentification");
            Dictionary.Add((object)134, "datePriseEffetOffreTelebalanceRapport");
            Dictionary.Add((object)135, "nniPointFacturation");
            Dictionary.Add((object)136, "nomClient");
            Dictionary.Add((object)137, "raisonSociale");
            Dictionary.Add((object)138, "statutSiteRapport");
            Dictionary.Add((object)68, "adresseSite");


            Dictionary.Add((object)140, "numFacture");
            Dictionary.Add((object)141, "typeFacture");
            Dictionary.Add((object)142, "natureFacture");
            Dictionary.Add((object)143, "commentaire");
        }

        /// <summary>
        /// Remove an item from the dictionary.
        /// </summary>
        public void RemoveAKeyValuePair(int capId)
        {
            //remove a key-value pair
            Dictionary.Remove(capId);
        }

        /// <summary>
        /// Clear all key-value pairs from
        /// the dictionary
        /// </summary>
        public void RemoveAllKeyValuePair()
        {
            Dictionary.Clear();
        }

        public void AddAsNewRReplace(int capId,string ColumnName)
        {
            //replace a key-value pair
            if (this.Dictionary.Contains((object)capId))
            {
                Dictionary.Remove(capId);
                Dictionary.Add((object)capId, ColumnName);
            }
            else { Dictionary.Add((object)capId, ColumnName); }
        }

    }
}
