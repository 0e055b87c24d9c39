using System;
using System.Collections;
using System.Windows.Forms;



namespace VelviBex
{
    public class CapabilityNameMap : DictionaryBase
    {
        public CapabilityNameMap()
        {            
        }

        public void AddDefaultKeyValuePairs()
        {            
            this.Dictionary.Add(128,"Path");//Path
            this.Dictionary.Add(129, "Path Sub-Type"); //Path Sub-Type
            this.Dictionary.Add(130, "City");//City
            this.Dictionary.Add(131, "County");//County
            this.Dictionary.Add(132, "State");//State
            this.Dictionary.Add(133, "Zipcode");//Zipcode
            this.Dictionary.Add(134, "Country");//Country
            this.Dictionary.Add(135, "Country Code");//Country Code
            this.Dictionary.Add(136, "X Coordinate");//X Coordinate
            this.Dictionary.Add(137, "Y Coordinate");//Y Coordinate
            this.Dictionary.Add(138, "Plus 4");//Plus 4
            this.Dictionary.Add(68, "Name");//Name
            this.Dictionary.Add(140,"Short Message Number");//Short Message Number
            this.Dictionary.Add(141, "Local Prefix");//Local Prefix
            this.Dictionary.Add(142, "Local Number");//Local Number
            this.Dictionary.Add(143, "Long Distance Number");//Long Distance Number
            this.Dictionary.Add(146, "Business Name");//Business Name
            this.Dictionary.Add(147, "Business Type");//Business Type
            this.Dictionary.Add(148, "Directional");//Directional
        }

        /// <summary>
        /// Removes the key/value pair with the given key; nothing happens if the key does not exist.
        /// </summary>
        public void RemoveAKeyValuePair(int capId)
        {            
            this.Dictionary.Remove(capId);
        }

        /// <summary>
        /// Removes all key/value pairs from the dictionary.
        /// </summary>
        public void RemoveAllKeyValuePair()
        {   
            this.Dictionary.Clear();           
        }

        public void AddOrReplace(int capId, string DisplayName)
        {
            if (this.Dictionary.Contains(capId))
            {
                this.Dictionary.Remove(capId);
               this.Dictionary.Add(capId,DisplayName);                  
            }
            else
                this.Dictionary.Add(capId,DisplayName);
        }
    }
}
