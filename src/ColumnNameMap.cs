/*
 * Maps integer keys to column-name strings by wrapping DictionaryBase, whose inner Dictionary
 * holds the pairs. A caller typically fills the map with the fixed defaults, then adjusts single
 * entries through AddOrReplace or RemoveAKeyValuePair, or empties it with RemoveAllKeyValuePair.
 */
using System;
using System.Collections;

namespace VelviBex
{
    public class ColumnNameMap : DictionaryBase
    {
        public ColumnNameMap()
        {

        }

        /// <summary>
        /// Adds sixteen fixed pairs. Dictionary.Add throws ArgumentException on an existing key, so
        /// calling this twice, or after any of these keys were added, fails partway.
        /// </summary>
        public void AddDefaultKeyValuePairs()
        {
            //Add a new key-value pair to the DictionaryBase instance
            Dictionary.Add(128, "numCniContrat");
            Dictionary.Add(129, "numCompteClient");
            Dictionary.Add(130, "libelleOffreTelebalanceRapport");
            Dictionary.Add(131, "codeDossier");
            Dictionary.Add(132, "codePointFacturationMalin");
            Dictionary.Add(133, "prmIdentification");
            Dictionary.Add(134, "datePriseEffetOffreTelebalanceRapport");
            Dictionary.Add(135, "nniPointFacturation");
            Dictionary.Add(136, "nomClient");
            Dictionary.Add(137, "raisonSociale");
            Dictionary.Add(138, "statutSiteRapport");
            Dictionary.Add(68, "adresseSite");


            Dictionary.Add(140, "numFacture");
            Dictionary.Add(141, "typeFacture");
            Dictionary.Add(142, "natureFacture");
            Dictionary.Add(143, "commentaire");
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
            // After clearing, AddDefaultKeyValuePairs can be called again without duplicate-key
            // errors.
            Dictionary.Clear();
        }

        public void AddOrReplace(int capId,string ColumnName)
        {
            //replace a key-value pair
            if (this.Dictionary.Contains(capId))
            {
                // Removing the old entry first lets Add succeed, so an existing key is overwritten
                // instead of throwing.
                Dictionary.Remove(capId);
                Dictionary.Add(capId, ColumnName);
            }
            else { Dictionary.Add(capId, ColumnName); }
        }

    }
}
