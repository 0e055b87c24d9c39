/*
 * Copies caller details held in callerInfo onto Act contact and company records: business address
 * lines to two sets of company fields, business address and phones to a contact's work fields,
 * home address and phones, e-mail addresses, and user-defined fields through a key-to-field-name
 * map. Each Write method passes field names from its own name array to SetContactField or
 * SetCompanyField. Those look up the Act field descriptor, skip empty values unless told to force
 * them, and convert the string according to the field's data type. Phone-type fields go on to
 * SetPhoneField, which picks a country, a mask and a country code before storing a PhoneNumber.
 * GetContactFieldValue and GetCompanyFieldValue read stored values back as text so the address and
 * phone writers can tell whether the first line changed. Exceptions are caught at each level and
 * written to log when one is set.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Phones;
using Act.Framework.MutableEntities;
using Act.Framework.Users;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Database;
using Act.Framework.ComponentModel;

namespace VelviBex
{
	public partial class ActSyncForm : Form
	{
                // Sets the company's address fields based on the biz location
                private void WriteCompanyAddress(Act.Framework.Companies.Company company)
                {
                  // Only the callerInfo reads and the comparison can fail in this try;
                  // SetCompanyField catches its own errors, so one field failing is logged there
                  // and the remaining fields are still written.
                  try
                    {
                          if	((callerInfo.GetBizAddress1().Length == 0) ||
                            (GetCompanyFieldValue(company, this.companyBusinessFields[0]) ==
                              callerInfo.GetBizAddress1()))
                          {
                                // If the first line is empty or unchanged then only update
                                // the other two lines for this location when they have values.
                                this.SetCompanyField(company, this.companyBusinessFields[1], callerInfo.GetBizAddress2(), false);
                                // In this array index 6 holds the third address line; indexes 2 to
                                // 5 take the city, state, zip and country values.
                                this.SetCompanyField(company, this.companyBusinessFields[6], callerInfo.GetBizAddress3(), false);
                          }
                          else
                          {
                                // Forcing means an empty second or third line from the caller
                                // overwrites the stored line instead of leaving text from the
                                // previous address next to the new first line.
                                this.SetCompanyField(company, this.companyBusinessFields[0], callerInfo.GetBizAddress1(), true);
                                this.SetCompanyField(company, this.companyBusinessFields[1], callerInfo.GetBizAddress2(), true);
                                this.SetCompanyField(company, this.companyBusinessFields[6], callerInfo.GetBizAddress3(), true);
                          }
                        // City, state, zip and country are not forced in either branch, so an
                        // empty incoming value keeps whatever is stored.
                        this.SetCompanyField(company, this.companyBusinessFields[2], callerInfo.GetBizCity(), false);
                        this.SetCompanyField(company, this.companyBusinessFields[3], callerInfo.GetBizState(), false);
                        this.SetCompanyField(company, this.companyBusinessFields[4], callerInfo.GetBizZip(), false);
                        this.SetCompanyField(company, this.companyBusinessFields[5], callerInfo.GetBizCountry(), false);
                    }
                    catch  (Exception e)
                    {
			// log may be null, and every catch in this file checks it first, so without a log the
			// exception is dropped and the method just returns.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in UpdateBizShipLocationAddress() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Sets the fields as part of the ship location based on the biz location
                private void WriteCompanyAddressAlt(Company company)
                {
                  // Same steps as WriteCompanyAddress, but driven by companyBusinessFieldsAlt, so
                  // the business values land in a second set of company fields; this array must
                  // use the same index layout (0, 1 and 6 for the lines, 2 to 5 for city through
                  // country).
                  try
                    {
                          if	((callerInfo.GetBizAddress1().Length == 0) ||
                            (GetCompanyFieldValue(company, this.companyBusinessFieldsAlt[0]) ==
                              callerInfo.GetBizAddress1()))
                          {
                                // If the first line is empty or unchanged then only update
                                // the other two lines for this location when they have values.
                                this.SetCompanyField(company, this.companyBusinessFieldsAlt[1], callerInfo.GetBizAddress2(), false);
                                // Unforced, as in the primary version: empty second or third lines
                                // leave the stored values.
                                this.SetCompanyField(company, this.companyBusinessFieldsAlt[6], callerInfo.GetBizAddress3(), false);
                          }
                          else
                          {
                                // A changed first line forces all three Alt lines, clearing stored
                                // lines the caller has no value for.
                                this.SetCompanyField(company, this.companyBusinessFieldsAlt[0], callerInfo.GetBizAddress1(), true);
                                this.SetCompanyField(company, this.companyBusinessFieldsAlt[1], callerInfo.GetBizAddress2(), true);
                                this.SetCompanyField(company, this.companyBusinessFieldsAlt[6], callerInfo.GetBizAddress3(), true);
                          }
                        // The remaining location fields are filled only when the caller has a
                        // value for them.
                        this.SetCompanyField(company, this.companyBusinessFieldsAlt[2], callerInfo.GetBizCity(), false);
                        this.SetCompanyField(company, this.companyBusinessFieldsAlt[3], callerInfo.GetBizState(), false);
                        this.SetCompanyField(company, this.companyBusinessFieldsAlt[4], callerInfo.GetBizZip(), false);
                        this.SetCompanyField(company, this.companyBusinessFieldsAlt[5], callerInfo.GetBizCountry(), false);
                    }
                    catch  (Exception e)
                    {
			// Only reached when a callerInfo getter or the comparison throws, because each
			// SetCompanyField call handles its own exceptions.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in UpdateShipLocationAddress() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Sets the e-mail fields of the contact record.
                private void WriteContactEmails(Contact contact)
                {
                        // Neither address is forced, so empty caller e-mails never clear stored
                        // ones. There is no try here; SetContactField catches its own errors, so
                        // only an exception from a callerInfo getter reaches the caller.
                        this.SetContactField(contact, this.contactEmailFields[0], callerInfo.GetCompanyEmail(), false);
                        this.SetContactField(contact, this.contactEmailFields[1], callerInfo.GetPersonalEmail(), false);
                }

                // Sets the fields as part of the contact's work address based on the biz location
                private void WriteContactBusiness(Act.Framework.Contacts.Contact contact)
                {
                  // Covers the address block and the phone block together; an exception from a
                  // callerInfo getter in the address part also skips every phone field.
                  try
                    {
                          // bizDetailFields index 0 is the first work-address line. Because
                          // GetContactFieldValue returns an empty string on failure, a lookup that
                          // fails reads as a changed line whenever the incoming line is non-empty,
                          // and that forces the full rewrite.
                          if	((callerInfo.GetBizAddress1().Length == 0) ||
                            (GetContactFieldValue(contact, this.bizDetailFields[0]) ==
                              callerInfo.GetBizAddress1()))
                          {
                                // If the first line is empty or unchanged then only update
                                // the other two lines for this location when they have values.
                                this.SetContactField(contact, this.bizDetailFields[1], callerInfo.GetBizAddress2(), false);
                                // Here the third line sits at index 14. Indexes 2 to 5 are city
                                // through country, and 7 to 13 are main phone, extension, fax,
                                // mobile, web, pager and alternate phone.
                                this.SetContactField(contact, this.bizDetailFields[14], callerInfo.GetBizAddress3(), false);
                          }
                          else
                          {
                                this.SetContactField(contact, this.bizDetailFields[0], callerInfo.GetBizAddress1(), true);
                                this.SetContactField(contact, this.bizDetailFields[1], callerInfo.GetBizAddress2(), true);
                                this.SetContactField(contact, this.bizDetailFields[14], callerInfo.GetBizAddress3(), true);
                          }
                        // Unforced location fields: empty caller values keep stored data.
                        this.SetContactField(contact, this.bizDetailFields[2], callerInfo.GetBizCity(), false);
                        this.SetContactField(contact, this.bizDetailFields[3], callerInfo.GetBizState(), false);
                        this.SetContactField(contact, this.bizDetailFields[4], callerInfo.GetBizZip(), false);
                        this.SetContactField(contact, this.bizDetailFields[5], callerInfo.GetBizCountry(), false);

                        // Now set the phone numbers
                          if	((callerInfo.GetContactMainPhone().Length == 0)
                            || (GetContactFieldValue(contact, this.bizDetailFields[7]) ==
                              callerInfo.GetContactMainPhone()))
                          {
                                // If the main phone is empty or unchanged then only update
                                // the extension when it has a value.
                                this.SetContactField(contact, this.bizDetailFields[8], callerInfo.GetContactMainPhoneExt(), false);
                          }
                          else
                          {
                                // A main phone that differs from the stored text forces both phone
                                // and extension. Example: stored phone with extension "12" and a
                                // new phone with no extension clears the extension. The stored
                                // side is the ToString text of the field value, so it only counts
                                // as unchanged when that text equals the caller's string exactly.
                                this.SetContactField(contact, this.bizDetailFields[7], callerInfo.GetContactMainPhone(), true);
                                this.SetContactField(contact, this.bizDetailFields[8], callerInfo.GetContactMainPhoneExt(), true);
                          }
                        // Fax, mobile, web, pager and alternate phone are not forced. Phone-typed
                        // fields among them still pass through SetPhoneField via SetContactField.
                        this.SetContactField(contact, this.bizDetailFields[9], callerInfo.GetContactFax(), false);
                        this.SetContactField(contact, this.bizDetailFields[10], callerInfo.GetContactMobile(), false);
                        this.SetContactField(contact, this.bizDetailFields[11], callerInfo.GetCompanyWeb(), false);
                        this.SetContactField(contact, this.bizDetailFields[12], callerInfo.GetContactPager(), false);
                        this.SetContactField(contact, this.bizDetailFields[13], callerInfo.GetContactAltPhone(), false);
                    }
                    catch  (Exception e)
                    {
			// Logged only for exceptions outside SetContactField, such as a throwing callerInfo
			// getter or field-name array index.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in UpdateContactInfoBizLocationAddress() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Sets the fields of the record based on the user-defined fields
                private void WriteUserFields(Act.Framework.Contacts.Contact contact)
                {
                  // The try covers both building the map and walking it.
                  try
                    {
                            // Set up the mapping table if needed
                          if  (this.contactFieldMap == null)
                            {
                                  // Both maps are created together on the first call that finds
                                  // contactFieldMap null; later calls reuse them, so this setup
                                  // runs once per form instance unless contactFieldMap is set back
                                  // to null.
                                  contactFieldMap = new ColumnNameMap();
                                  activityFieldMap = new CapabilityNameMap();

                                  // Each map is emptied and then filled with its default pairs, so
                                  // it holds exactly those defaults.
                                  contactFieldMap.RemoveAllKeyValuePair();
                                  contactFieldMap.AddDefaultKeyValuePairs();

                                  activityFieldMap.RemoveAllKeyValuePair();
                                  activityFieldMap.AddDefaultKeyValuePairs();
                            }

                        // Process the mapping table
                          if  (contactFieldMap.Count > 0)
                        {
                              // Each entry is cast to an int key, which GetUserField receives, and
                              // a string value, which is the Act field name. An entry of another
                              // type throws InvalidCastException, which reaches the catch and
                              // stops the loop for all remaining entries.
                              foreach  (DictionaryEntry dEntry  in  contactFieldMap)
                            {
                                  // Unforced: an empty user field leaves the mapped contact field
                                  // as it is.
                                  this.SetContactField(contact, (string)dEntry.Value, callerInfo.GetUserField((int)dEntry.Key), false);
                          }
                      }
                    }
                    catch  (Exception e)
                    {
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in UpdateUserFieldMapping() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Sets the fields of the record based on the home location.
                private void WriteContactHome(Act.Framework.Contacts.Contact contact)
                {
                  // Same pattern as WriteContactBusiness, applied to the home address and the home
                  // set of phone fields.
                  try
                    {
                          if	((callerInfo.GetHomeAddress1().Length == 0) ||
                            (GetContactFieldValue(contact, this.contactHomeFields[0]) ==
                              callerInfo.GetHomeAddress1()))
                          {
                                // If the first line is empty or unchanged then only update
                                // the other two lines for this location when they have values.
                                this.SetContactField(contact, this.contactHomeFields[1], callerInfo.GetHomeAddress2(), false);
                                // In contactHomeFields the third line is at index 13, one lower
                                // than in bizDetailFields, so the two arrays have different
                                // layouts.
                                this.SetContactField(contact, this.contactHomeFields[13], callerInfo.GetHomeAddress3(), false);
                          }
                          else
                          {
                                // A changed home first line forces all three lines, clearing
                                // stored second and third lines the caller has no value for.
                                this.SetContactField(contact, this.contactHomeFields[0], callerInfo.GetHomeAddress1(), true);
                                this.SetContactField(contact, this.contactHomeFields[1], callerInfo.GetHomeAddress2(), true);
                                this.SetContactField(contact, this.contactHomeFields[13], callerInfo.GetHomeAddress3(), true);
                          }
                        // Home city, state, zip and country follow the unforced rule.
                        this.SetContactField(contact, this.contactHomeFields[2], callerInfo.GetHomeCity(), false);
                        this.SetContactField(contact, this.contactHomeFields[3], callerInfo.GetHomeState(), false);
                        this.SetContactField(contact, this.contactHomeFields[4], callerInfo.GetHomeZip(), false);
                        this.SetContactField(contact, this.contactHomeFields[5], callerInfo.GetHomeCountry(), false);

                        // The alternate phone, fax, pager, web and mobile values are the same
                        // callerInfo values WriteContactBusiness writes, so calling both methods
                        // puts them in both field sets. Here they go to indexes 8 to 12 in a
                        // different order.
                        this.SetContactField(contact, this.contactHomeFields[7], callerInfo.GetContactHomePhone(), false);
                        this.SetContactField(contact, this.contactHomeFields[8], callerInfo.GetContactAltPhone(), false);
                        this.SetContactField(contact, this.contactHomeFields[9], callerInfo.GetContactFax(), false);
                        this.SetContactField(contact, this.contactHomeFields[10], callerInfo.GetContactPager(), false);
                        this.SetContactField(contact, this.contactHomeFields[11], callerInfo.GetCompanyWeb(), false);
                        this.SetContactField(contact, this.contactHomeFields[12], callerInfo.GetContactMobile(), false);
                    }
                    catch  (Exception e)
                    {
			// Only reached when a getter or array access throws; per-field failures are logged
			// inside SetContactField.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in UpdateContactInfoHomeLocationAddress() - " +
                            e.Message + "\r\n");
                        }
                    }
                }

                // Function to set the value of one of the contact fields
                private void SetContactField(Act.Framework.Contacts.Contact contact, string fieldName,
                    string value, bool force)
                  {
                    // Any failure here leaves this one field unchanged: a missing descriptor, a
                    // parse error or a conversion error. It is logged, and the calling Write
                    // method goes on to its next field.
                    try
                      {
                          // Empty values are skipped unless force is true. A forced empty string
                          // still goes into the switch: DateTime.Parse(""), Convert.ToDecimal("")
                          // and Convert.ToInt32("") throw FormatException, so a forced empty date
                          // or number is logged and left unchanged. A null value throws on Length
                          // and is caught.
                          if	(force || (value.Length > 0))
                          {
                          // If the lookup returns null, reading ACTFieldType throws
                          // NullReferenceException; if it throws itself, that exception is caught
                          // the same way.
                          Act.Framework.MutableEntities.MutableEntityFieldDescriptor descriptor = Framework.Contacts.GetContactFieldDescriptor(fieldName, true);

                            switch  (descriptor.ACTFieldType)
                              {
                                  // Boolean and BusinessAddressCollection fields are passed over:
                                  // the break writes nothing.
                                  case  FieldDataType.Boolean:
                                          break;

                                  case  FieldDataType.BusinessAddressCollection:
                                          break;

                                  // All four date kinds use DateTime.Parse with the current
                                  // culture, so whether a numeric date is read month-first or
                                  // day-first depends on the machine's settings. Unparsable text
                                  // throws and is logged.
                                  case  FieldDataType.Date:
                                      descriptor.SetValue(contact, DateTime.Parse(value));
                                    break;

                                  case  FieldDataType.DateOrNull:
                                      descriptor.SetValue(contact, DateTime.Parse(value));
                                    break;

                                  case  FieldDataType.DateTime:
                                      descriptor.SetValue(contact, DateTime.Parse(value));
                                    break;

                                  case  FieldDataType.DateTimeOrNull:
                                      descriptor.SetValue(contact, DateTime.Parse(value));
                                    break;

                                  // ToLower uses the current culture. After that only "true" and
                                  // "yes" store true, so "Yes" gives true while "1", "y", "on" or
                                  // a forced empty string all store false rather than being
                                  // skipped.
                                  case  FieldDataType.ACTBoolean:
                                          value = value.ToLower();
                                          if  ((value.CompareTo("true") == 0) ||
                                          (value.CompareTo("yes") == 0))
                                      {
                                          descriptor.SetValue(contact, true);
                                      }
                                      else
                                      {
                                           descriptor.SetValue(contact, false); 
                                      }
                                    break;

                                  // Money text goes through ExtractCurrencyValue before
                                  // conversion.
                                  case  FieldDataType.Money:
                                      descriptor.SetValue(contact,
                                        Convert.ToDecimal(ActLookupService.ExtractCurrencyValue(value)));					
                                    break;

                                  case  FieldDataType.MoneyFloat:
                                      // MoneyFloat text is converted directly, so input carrying a
                                      // currency symbol throws FormatException and is only logged.
                                      descriptor.SetValue(contact, Convert.ToDecimal(value));					
                                    break;

                                  case  FieldDataType.MutableEntitySequenceInt32:
                                      // "12" converts; "12.5" throws FormatException and a value
                                      // outside the Int32 range throws OverflowException, both
                                      // caught below.
                                      descriptor.SetValue(contact, Convert.ToInt32(value));					
                                    break;

                                  case  FieldDataType.PhoneNumberOrNull:
                                    // Phone fields are not set through this descriptor. The text
                                    // is reduced by ExtractFormatlessPhone and a null result
                                    // becomes an empty string, so SetPhoneField never receives
                                    // null from here.
                                    value = ActLookupService.ExtractFormatlessPhone(value);
                                    if  (value == null)
                                    {
                                      value = string.Empty;
                                    }

                                    // Runs every time this case runs, whether or not the cleaned
                                    // value is empty.
                                    if	(this.log != null)
                                    {
                                        this.log.WL("Setting an empty phone number field in ApplyField: '" +
                                                value +
                                          "'\r\n");
                                    }

                                    // Passing a null company makes SetPhoneField store the number
                                    // on the contact.
                                    this.SetPhoneField(contact, null, fieldName,
                                      value);	
                                    break;

                                  default:
                                      // Any type not listed above gets the raw string, and
                                      // SetValue decides whether it accepts it.
                                      descriptor.SetValue(contact, value);
                                    break;
                              }
                          }
                    }
                    catch  (Exception e)
                    {
			// The message identifies this setter by another name, so search the log for that text
			// when tracing contact field failures.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in ApplyField() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Function to set a phone number field
                private void SetPhoneField(Act.Framework.Contacts.Contact contact,
                  Act.Framework.Companies.Company company, string fieldName,
                  string phoneText)
                  {
                    // Descriptor lookup, country search, mask choice and the final write all share
                    // this try, so a failure at any step leaves the phone field unchanged and is
                    // only logged.
                    try
                    {
                      // Phone descriptors come from PhoneManager, not from the contact or company
                      // descriptor lookups, so fieldName must also be known there. Otherwise the
                      // method logs and returns without writing.
                      Act.Framework.Phones.PhoneNumberFieldDescriptor phoneDescriptor =
                        Framework.PhoneManager.GetPhoneNumberFieldDescriptor(fieldName);
                      if	(phoneDescriptor == null)
                          {
                            if	(this.log != null)
                            {
                              this.log.WL("Null FieldDescriptor in SetPhoneNumber()\r\n");
                            }
                            return;
                        }

                      // Get the country so we can lookup the country phone code
                      int countryCode = 1;
                      // countryCode starts at 1 and is replaced further down by the lookup for the
                      // chosen country name. The business country is tried first.
                      string countryName = callerInfo.GetBizCountry();
                      // Only the business value is checked for null as well as empty. A null home
                      // country throws at the Length test below and the catch skips the phone.
                      if  ((countryName == null)  ||  (countryName == ""))
                          {
                            countryName = callerInfo.GetHomeCountry();
                        }

                      if	(countryName.Length == 0)
                      {
                        if	(this.log != null)
                        {
                          this.log.WL("No country available for phone number\r\n");
                        }
                          // With neither country set, "USA" drives the country scan, the
                          // default-mask lookup and the country-code lookup.
                          countryName = "USA";
                      }

                      Act.Framework.Phones.Country matchedCountry = null;
                      int index;

                      // Search the specified country and try to find it in the manager so that we can leverage
                      // the mask manager to find the proper mask
                      Framework.PhoneManager.GetCountryCodeFromCountry(countryName);

                      Act.Framework.Phones.Country[] allCountries;
                      // If GetAllCountries returns an empty array, the loop never runs and this
                      // fresh Country object stays in matchedCountry, so it is treated as a match
                      // when the mask is tied to a country.
                      matchedCountry = new Act.Framework.Phones.Country();

                      allCountries = Framework.PhoneManager.GetAllCountries();
                      // Linear scan. String.CompareTo is culture-sensitive and case-sensitive, so
                      // "usa" does not match "USA". Each miss resets matchedCountry to null, so
                      // after the loop it holds the first exact match or null.
                      for	(index = 0; index < allCountries.Length;
                          index++)
                      {
                        matchedCountry = (Act.Framework.Phones.Country)allCountries.GetValue(index);
                          if	(matchedCountry.Name.CompareTo(countryName) == 0)
                          {
                              break;
                          }
                        else
                            {
                            matchedCountry = null;
                          }
                      }

                      // Get the working country's default mask as well
                      Act.Framework.Phones.Mask phoneMask = Framework.PhoneManager.GetDefaultMask(countryName,
                              false);


                      // The mask is tied to the country only when both were found. A mask found by
                      // the fallback below never gets the country set here.
                      if	((matchedCountry != null) && (phoneMask != null))
                          {
                        phoneMask.Country = matchedCountry;
                        }

                      // Fall back to the active masks if the country has none
                      if  (phoneMask == null)
                      {
                        if	(this.log != null)
                        {
                          this.log.WL("Trying all masks\r\n");
                        }

                      // The first active mask flagged Default wins. Each non-default mask resets
                      // phoneMask to null, so if none is flagged it ends up null.
                      Act.Framework.Phones.PhoneManager.MaskCollection activeMasks = Framework.PhoneManager.GetActiveMasks();
                      System.Collections.IEnumerator maskEnumerator = activeMasks.GetEnumerator();
                          while (maskEnumerator.MoveNext())
                              {
                          phoneMask = (Mask)maskEnumerator.Current;
                              if	(phoneMask.Default)
                              {
                                  break;
                              }	
                              else
                              {
                                phoneMask = null;
                              }
                        }
                      
                        // Well we still don't have one, so just grab the first one
                        if	(phoneMask == null)
                        {
                          if	(this.log != null)
                          {
                            this.log.WL("Still no mask - getting first one\r\n");
                          }

                        // A fresh enumerator starts again from the beginning and takes the first
                        // active mask. If the collection is empty, phoneMask stays null.
                        maskEnumerator = activeMasks.GetEnumerator();
                           if (maskEnumerator.MoveNext())
                           {
                            phoneMask = (Mask)maskEnumerator.Current;
                           }
                        }
                      }

                      // Replaces the initial 1 with the code PhoneManager reports for the chosen
                      // name, which may be the home country or "USA".
                      if(countryName != null)
                      {
                          countryCode = Framework.PhoneManager.GetCountryCodeFromCountry(countryName);
                      }

                      // This prints GetBizCountry() even when the home country or "USA" was used.
                      // If no mask was found, phoneMask.MaskText throws here when a log exists and
                      // the phone is not written; without a log, the null mask goes on to
                      // SetDefaultMask.
                      if	(this.log != null)
                      {
                        this.log.WL("Getting phone number with country of '" + callerInfo.GetBizCountry() +
                            "' and code of " + countryCode + "\r\n");
                        this.log.WL("With the following mask: '" +
                            phoneMask.MaskText + "'\r\n");
                      }


                      // Passes the chosen mask to the shared Framework's PhoneManager; this is a
                      // call on the framework object, not a setting local to this method.
                      Framework.PhoneManager.SetDefaultMask(phoneMask);
                      Framework.PhoneManager.GetPhoneNumberFromString(phoneText, null);
                      // The same text is passed as both string arguments, together with the chosen
                      // mask and country code.
                      Act.Framework.Phones.PhoneNumber phoneNumber =
                        new Act.Framework.Phones.PhoneNumber(phoneText, phoneText, phoneMask,
                            countryCode);

                      // The contact is checked first. SetContactField passes a null company and
                      // SetCompanyField passes a null contact, so calls from this file reach
                      // exactly one of these two branches.
                      if	(contact != null)
                      {
                      phoneDescriptor.SetValue(contact, phoneNumber);
                      }
                      else if	(company != null)
                      {
                        phoneDescriptor.SetValue(company, phoneNumber);
                      }
                      else
                      {
                        // Reached only if both entity arguments are null; nothing is written.
                        if	(this.log != null)
                        {
                          this.log.WL("Unknown entity passed into SetPhoneNumber()\r\n");
                        }
                      }
                    }
                    catch  (Exception e)
                    {
			// Every failure from lookup to write ends here, so the caller cannot tell whether the
			// phone field was updated.
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in SetPhoneNumber() - " + e.Message +
                            "\r\n");
                        }
                    }
                }

                // Function to set the value of one of the company fields
                private void SetCompanyField(Act.Framework.Companies.Company company, string fieldName, string value, bool force)
		{
			// Mirror of SetContactField for companies: the same empty/force rule and type
			// conversions, but descriptors come from Framework.Companies and phones are sent with
			// a null contact.
			try 
                  {
                          // As with contacts, a forced empty string fails for dates and numbers
                          // and is logged, while for ACTBoolean it stores false.
                          if	(force || (value.Length > 0))
					{
					// A null descriptor throws at ACTFieldType and is logged in the catch, leaving
					// the field unchanged.
					Act.Framework.MutableEntities.MutableEntityFieldDescriptor descriptor = Framework.Companies.GetCompanyFieldDescriptor(fieldName, true);

                            switch  (descriptor.ACTFieldType)
                                    {
                                // Boolean and BusinessAddressCollection company fields are passed
                                // over without writing.
                                case  Act.Framework.Database.FieldDataType.Boolean:
                                        break;

                                case  Act.Framework.Database.FieldDataType.BusinessAddressCollection:
                                        break;

                                // Culture-dependent DateTime.Parse, the same as for contacts.
                                case  Act.Framework.Database.FieldDataType.Date:
                                    descriptor.SetValue(company, DateTime.Parse(value));
                                    break;

                                case  Act.Framework.Database.FieldDataType.DateOrNull:
                                    descriptor.SetValue(company, DateTime.Parse(value));
                                    break;

                                case  Act.Framework.Database.FieldDataType.DateTime:
                                    descriptor.SetValue(company, DateTime.Parse(value));
                                    break;

                                case  Act.Framework.Database.FieldDataType.DateTimeOrNull:
                                    descriptor.SetValue(company, DateTime.Parse(value));
                                    break;

                                case  Act.Framework.Database.FieldDataType.ACTBoolean:
                                          // Only "true" or "yes" after lowercasing gives true; any
                                          // other text gives false.
                                          value = value.ToLower();
                                          if  ((value.CompareTo("true") == 0) ||
                                          (value.CompareTo("yes") == 0))
                                      {
                                          descriptor.SetValue(company, true);
                                      }
                                      else
                                      {
                                           descriptor.SetValue(company, false); 
                                      }
                                    break;

                                case  Act.Framework.Database.FieldDataType.Money:
                                    // Only the Money type strips currency text first; MoneyFloat
                                    // and sequence integers must already be plain numbers.
                                    descriptor.SetValue(company,
                                      Convert.ToDecimal(ActLookupService.ExtractCurrencyValue(value)));					
                                    break;

                                case  Act.Framework.Database.FieldDataType.MoneyFloat:
                                    descriptor.SetValue(company, Convert.ToDecimal(value));					
                                    break;

                                case  Act.Framework.Database.FieldDataType.MutableEntitySequenceInt32:
                                    descriptor.SetValue(company, Convert.ToInt32(value));					
                                    break;

                                      case  Act.Framework.Database.FieldDataType.PhoneNumberOrNull:
                                    // Cleaned phone text, with null turned into an empty string,
                                    // is handed to SetPhoneField instead of this descriptor.
                                    value = ActLookupService.ExtractFormatlessPhone(value);
                                          if  (value == null)
                                      {
                                        value = string.Empty;
                                      }

                                          if	(this.log != null)
                                      {
                                        this.log.WL("Setting an empty phone number field in ApplyField: '" +
                                                value +
                                          "'\r\n");
                                      }

                                    // Passing a null contact sends SetPhoneField to its company
                                    // branch.
                                    this.SetPhoneField(null, company, fieldName,
                                      value);	
                                    break;

                                  default:
                                    // Unlisted field types receive the raw string.
                                    descriptor.SetValue(company, value);
                                    break;
                              }
                          }
                  }
			catch  (Exception e)
				{
				// Logged under a different setter name than the method's own; the companion
				// getters log under their own names.
				if	(this.log != null)
					{
				   	this.log.WL("Exception in ApplyBizField() - " + e.Message +
					   	"\r\n");
					}
	      		}
		}

                // Function to get the value of one of the contact fields
		private string GetContactFieldValue(Act.Framework.Contacts.Contact contact,
                    string fieldName)
		{
		  // Any failure returns an empty string, the same as a field holding null, so callers
		  // cannot tell a failed lookup from an empty field. In the address and phone writers,
		  // that makes any non-empty incoming value look changed.
		  try
                    {
                        Act.Framework.MutableEntities.MutableEntityFieldDescriptor descriptor =
                          Framework.Contacts.GetContactFieldDescriptor(fieldName, true);

                              // GetValue is called twice: once for the null check and again for
                              // the conversion.
                              if(descriptor.GetValue(contact) == null)
                              {
                                return string.Empty;
                              }

                          // The text is whatever the stored object's ToString produces. For dates,
                          // numbers or phone objects it may differ from the caller's raw string
                          // even when the values mean the same thing.
                          return descriptor.GetValue(contact).ToString();
                    }
                    catch  (Exception e)
                    {
			if  (this.log  != null)
                        {
                          this.log.WL("Exception in GetContactFieldValue() - " + e.Message +
                            "\r\n");
                        }
                    }

                // Only reached after an exception was caught above.
                return string.Empty;
		}

                // Function to return the value of one of the company fields as a string
		private string GetCompanyFieldValue(Act.Framework.Companies.Company company, string fieldName)
			{
			// Company counterpart of GetContactFieldValue: null values and failures both come back
			// as an empty string.
			try
				{
                    Act.Framework.MutableEntities.MutableEntityFieldDescriptor descriptor =
							Framework.Companies.GetCompanyFieldDescriptor(fieldName, true);

                        // A stored null becomes an empty string, so an empty incoming first line
                        // and a null stored line never reach the comparison as different types.
                        if(descriptor.GetValue(company) == null)
						{
						return string.Empty;
						}

					// ToString text is what the company address writers compare against the
					// caller's first line, so the match is exact and case-sensitive.
					return descriptor.GetValue(company).ToString();
				}
	    		catch  (Exception e)
				{
				if	(this.log != null)
					{
				    this.log.WL("Exception in GetCompanyFieldValue() - " + e.Message +
					   	"\r\n");
					}
	      		}

	    	// Reached only when the lookup or read threw. The company writers then see an empty
	    	// stored line and force a rewrite if the incoming first line has text.
	    	return string.Empty;
			}
	}
}
