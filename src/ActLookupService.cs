/*
 * Finds existing companies and contacts in an Act! database that match an incoming contact record,
 * and cleans zip, phone and currency strings for those searches. A caller first supplies the
 * framework, the record, the match settings and, optionally, a log writer through the constructor
 * and setters; each lookup method reads those fields. The public lookups either search on one
 * company name or ask a private builder to turn the enabled match flags and the record's non-empty
 * values into a Criteria array, then run a replace lookup and return the result only when it holds
 * at least one item. Failures are caught, logged when a writer is set, and returned as null.
 */
using System;
using System.Windows.Forms;
using Act.UI;
using Act.Shared.Collections;
using Act.Framework.Lookups;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;

namespace VelviBex
{
    /// <summary>
    /// Holds its inputs in mutable fields set after construction, so one instance can be pointed at
    /// a new record or new settings between lookups; no member locks, so calls on one instance are
    /// not coordinated across threads.
    /// </summary>
    public class ActLookupService
    {
        /// <summary>
        /// Framework whose Lookups object resolves every criteria column and runs every search;
        /// while null, each lookup fails inside its try block and returns null.
        /// </summary>
        private ActFramework ActFm;
        /// <summary>
        /// Record being matched; its getters supply every search value, and the builders call its
        /// string getters' Length, so they must not return null.
        /// </summary>
        private ContactRecord PxDataPtr;
        /// <summary>
        /// Match flags that decide which record values become criteria, plus Offset, which picks
        /// personal or business contact fields.
        /// </summary>
        private ContactState SettingsPtr;
        /// <summary>
        /// Optional log sink; every write is guarded by a null check, so leaving it unset only
        /// silences logging.
        /// </summary>
        private LogWriter PxLogPtr;

        /// <summary>
        /// Leaves every field null, so SetActFramework, SetPxDataPtr and, for the settings-based
        /// lookups, SetPxSettings must be called before any lookup returns results.
        /// </summary>
        public ActLookupService()
        {
        }

        public void SetLogClassPointer(LogWriter pxLog)
        {
            PxLogPtr = pxLog;
        }

        /// <summary>
        /// Sets only the framework; the record, settings and log writer still need their setters.
        /// </summary>
        public ActLookupService(ActFramework actfm)
        {
            this.SetActFramework(actfm);
        }

        public void SetActFramework(ActFramework actfm)
        {
            ActFm = actfm;
        }

        public void SetPxDataPtr(ContactRecord pxdataptr)
        {
            PxDataPtr = pxdataptr;
        }

        public void SetPxSettings(ContactState pxsettingptr)
        {
            SettingsPtr = pxsettingptr;
        }

        /// <summary>
        /// Searches companies whose name equals the record's company name and returns the first
        /// match, or null when there is none or the search throws. The result list is fetched up to
        /// three times, once for the null check, once for Count and once to index it.
        /// </summary>
        public Company CheckForCompanyDupe()
        {
            try
            {
                OperatorEnum optr = OperatorEnum.EqualTo;
                // The column is resolved on every call rather than cached, so it always comes from
                // the framework currently set.
                CriteriaColumn cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.CompanyName, true);
                // A single criterion, so its And operator joins it to nothing else.
                Criteria[] search_criteria = new Criteria[] {
					new Criteria() { LogicalOperator = LogicalOperator.And, CriteriaColumn = cc, Operator = optr, Value = PxDataPtr.GetCompany() }
				};

                // Replaces any previous lookup result with this search.
                CompanyLookup cl = ActFm.Lookups.LookupCompaniesReplace(search_criteria);
                if ((cl.GetCompanies(null) != null) &&
                    (cl.GetCompanies(null).Count != 0))
                {
                    return cl.GetCompanies(null)[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred while checking for company dupes");
            }
            return null;
        }

        /// <summary>
        /// Like CheckForCompanyDupe but matches the given name and returns the whole lookup instead
        /// of its first company, so a caller can walk every company with that exact name.
        /// </summary>
        public CompanyLookup GetCompanyLookupByCompanyName(String CompanyName)
        {
            try
            {
                // A null or empty name returns null before the framework is touched, so no search
                // is run for it.
                if (CompanyName == null || CompanyName.Length == 0)
                    return null;

                OperatorEnum optr = OperatorEnum.EqualTo;
                CriteriaColumn cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.CompanyName, true);
                Criteria[] search_criteria = new Criteria[] {
					new Criteria() { LogicalOperator = LogicalOperator.And, CriteriaColumn = cc, Operator = optr, Value = CompanyName }
				};

                CompanyLookup cl = ActFm.Lookups.LookupCompaniesReplace(search_criteria);
                if ((cl.GetCompanies(null) != null) &&
                    (cl.GetCompanies(null).Count != 0))
                {
                    return cl;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred while looking up company dupes by CompanyName");
            }
            return null;
        }

        /// <summary>
        /// Runs a company search built from the enabled company match flags. Returns null when no
        /// flag applies, when the builder fails, or when the search finds nothing, so the caller
        /// gets a lookup only when it holds at least one company.
        /// </summary>
        public CompanyLookup GetCompanyLookupByPxSetting()
        {
            try
            {
                // The builder catches its own exceptions and returns null, so a failure while
                // building leads to the null branch below rather than the catch here.
                Criteria[] search_criteria = BuildCompCriteriaFromUpdateCriteria();

                if (search_criteria != null)
                {
                    CompanyLookup cl = ActFm.Lookups.LookupCompaniesReplace(search_criteria);
                    if (cl != null &&
                        (cl.GetCompanies(null) != null) &&
                        (cl.GetCompanies(null).Count != 0))
                    {
                        return cl;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred while looking up company dupes by Px General settings");
            }
            return null;
        }

        /// <summary>
        /// The contact counterpart of GetCompanyLookupByPxSetting; it builds contact criteria and
        /// returns the lookup only when it holds at least one contact.
        /// </summary>
        public ContactLookup GetContactLookupByPxSetting()
        {
            try
            {
                Criteria[] search_criteria = BuildContCriteriaFromUpdateCriteria();

                if (search_criteria != null)
                {
                    // The two true arguments are passed straight to the framework's replace
                    // lookup.
                    ContactLookup cl = ActFm.Lookups.LookupContactsReplace(search_criteria, true, true);
                    if (cl != null &&
                        (cl.GetContacts(null) != null) &&
                        (cl.GetContacts(null).Count != 0))
                    {
                        return cl;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred while looking up contact dupes by Px General settings");
            }
            return null;
        }

        /// <summary>
        /// Builds company criteria in two passes: the first counts which enabled flags have a
        /// non-empty record value, the second fills an array of exactly that size in the same
        /// order. Both passes use identical conditions, so any condition changed in one must change
        /// in the other or the index will run past the array or leave slots null.
        /// </summary>
        private Criteria[] BuildCompCriteriaFromUpdateCriteria()
        {
            try
            {
                int crit_sz = 0;
                CriteriaColumn cc;
                OperatorEnum optr = OperatorEnum.EqualTo;
                String zip4 = String.Empty;
                String zip5 = String.Empty;
                String cphone = String.Empty;

                if (PxLogPtr != null) PxLogPtr.WL("BEGIN -- BuildCompCriteriaFromUpdateCriteria()");

                // Each flag counts only when the record also has a value for it, so an enabled
                // flag with an empty field adds no criterion.
                if (SettingsPtr.MatchCompanyOnName == true &&
                    PxDataPtr.GetCompany().Length > 0)
                    crit_sz++;
                if (SettingsPtr.MatchCompanyOnDivision == true &&
                    PxDataPtr.GetDivision().Length > 0)
                    crit_sz++;
                /* Company phone number */
                if (SettingsPtr.MatchCompanyOnPhone == true &&
                    PxDataPtr.GetCompanyPhone().Length > 0)
                    crit_sz++;
                if (SettingsPtr.MatchCompanyOnCity == true &&
                    PxDataPtr.GetBizCity().Length > 0)
                    crit_sz++;
                if (SettingsPtr.MatchCompanyOnZip == true &&
                    PxDataPtr.GetBizZip().Length > 0)
                    crit_sz++;

                // Returning here keeps crit_sz - 1 from going negative in the final step.
                if (crit_sz == 0)
                    return null;

                // Every criterion is first given Or; the last one is then switched to this value.
                LogicalOperator lastOperator = LogicalOperator.And;
                Criteria[] search_criteria = new Criteria[crit_sz];
                int crtIdx = 0;
                // Example: with name and zip enabled and both present, crit_sz is 2, the name goes
                // to slot 0 and the zip to slot 1.
                if (SettingsPtr.MatchCompanyOnName == true &&
                    PxDataPtr.GetCompany().Length > 0)
                {
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.CompanyName, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = optr,
                        Value = PxDataPtr.GetCompany()
                    };
                    crtIdx++;
                }

                if (SettingsPtr.MatchCompanyOnDivision == true &&
                    PxDataPtr.GetDivision().Length > 0)
                {
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.Division, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = optr,
                        Value = PxDataPtr.GetDivision()
                    };
                    crtIdx++;
                }
                /* Company phone number */
                if (SettingsPtr.MatchCompanyOnPhone == true &&
                    PxDataPtr.GetCompanyPhone().Length > 0)
                {
                    // The phone is stripped to digits before matching, so "(555) 123-4567" is
                    // searched as "5551234567" while the record keeps its formatting.
                    cphone = ExtractFormatlessPhone(PxDataPtr.GetCompanyPhone());
                    if (PxLogPtr != null) PxLogPtr.WL("Extracted Co phone as: " + cphone);

                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.CompanyPhone, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = optr,
                        Value = cphone
                    };
                    crtIdx++;
                }

                if (SettingsPtr.MatchCompanyOnCity == true &&
                    PxDataPtr.GetBizCity().Length > 0)
                {
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.City, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = optr,
                        Value = PxDataPtr.GetBizCity()
                    };
                    crtIdx++;
                }

                if (SettingsPtr.MatchCompanyOnZip == true &&
                    PxDataPtr.GetBizZip().Length > 0)
                {
                    // Only the five-digit part is used; zip4 receives the extension but is not
                    // read afterward.
                    zip5 = ExtractZip(PxDataPtr.GetBizZip(), ref zip4);
                    /* We always beginswith the company zip */
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.Zip, true);
                    // BeginsWith on the five-digit prefix lets stored zips with an extension, such
                    // as "12345-6789", match "12345".
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = OperatorEnum.BeginsWith,
                        Value = zip5
                    };
                    crtIdx++;
                }

                /* Done with criteria - now set the last LogicalOperator */
                search_criteria[crit_sz - 1].LogicalOperator = lastOperator;

                return search_criteria;
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred in BuildCompCriteriaFromUpdateCriteria");
                return null;
            }

        }

        /// <summary>
        /// Builds contact criteria with the same count-then-fill scheme as the company builder.
        /// Name and company are always candidates; when Offset is 1 the email, phone and zip checks
        /// read the personal email, home phone and home zip, and any other Offset reads company
        /// email, company phone and business zip. The two passes must choose the same branch and
        /// conditions so crtIdx ends equal to crit_sz.
        /// </summary>
        private Criteria[] BuildContCriteriaFromUpdateCriteria()
        {
            try
            {
                int crit_sz = 0;
                String zip4 = String.Empty;
                String zip5 = String.Empty;
                String phone = String.Empty;
                CriteriaColumn cc;
                OperatorEnum optr = OperatorEnum.EqualTo;

                if (PxLogPtr != null) PxLogPtr.WL("BEGIN -- BuildContCriteriaFromUpdateCriteria()");

                // The record's contact value is compared with the LastName column in the fill pass
                // below.
                if (SettingsPtr.MatchContactOnName == true &&
                    PxDataPtr.GetContact().Length > 0)
                    crit_sz++;
                if (SettingsPtr.MatchContactOnCompany == true &&
                    PxDataPtr.GetCompany().Length > 0)
                    crit_sz++;

                // Offset is checked once in each pass; the settings are not changed in between, so
                // both passes take the same branch.
                if (SettingsPtr.Offset == 1)
                {
                    if (SettingsPtr.MatchContactOnEmail == true &&
                        PxDataPtr.GetPersonalEmail().Length > 0)
                        crit_sz++;
                    if (SettingsPtr.MatchContactOnPhone == true &&
                        PxDataPtr.GetContactHomePhone().Length > 0)
                        crit_sz++;
                    if (SettingsPtr.MatchContactOnZip == true &&
                        PxDataPtr.GetHomeZip().Length > 0)
                        crit_sz++;

                }
                else
                {
                    if (SettingsPtr.MatchContactOnEmail == true &&
                        PxDataPtr.GetCompanyEmail().Length > 0)
                        crit_sz++;
                    if (SettingsPtr.MatchContactOnPhone == true &&
                        PxDataPtr.GetCompanyPhone().Length > 0)
                        crit_sz++;
                    if (SettingsPtr.MatchContactOnZip == true &&
                        PxDataPtr.GetBizZip().Length > 0)
                        crit_sz++;
                }

                // No applicable criterion means no search; callers treat the null as "nothing to
                // match on".
                if (crit_sz == 0)
                    return null;

                Criteria[] search_criteria = new Criteria[crit_sz];
                LogicalOperator lastOperator = LogicalOperator.And;
                int crtIdx = 0;
                if (SettingsPtr.MatchContactOnName == true &&
                    PxDataPtr.GetContact().Length > 0)
                {
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Contact",
                                                    Contact.ColumnNames.LastName, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = OperatorEnum.EqualTo,
                        Value = PxDataPtr.GetContact()
                    };
                    crtIdx++;
                }

                if (SettingsPtr.MatchContactOnCompany == true &&
                    PxDataPtr.GetCompany().Length > 0)
                {
                    // The company name criterion uses the Company table's column even though this
                    // is a contact search.
                    cc =
                    ActFm.Lookups.GetCriteriaColumn("Company",
                                                    Company.ColumnNames.CompanyName, true);
                    search_criteria[crtIdx] = new Criteria()
                    {
                        LogicalOperator = LogicalOperator.Or,
                        CriteriaColumn = cc,
                        Operator = optr,
                        Value = PxDataPtr.GetCompany()
                    };
                    crtIdx++;
                }

                if (SettingsPtr.Offset == 1)
                {
                    /* Use email as a contact dupe criterion */
                    if (SettingsPtr.MatchContactOnEmail == true &&
                        PxDataPtr.GetPersonalEmail().Length > 0)
                    {
                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.Email, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = optr,
                            Value = PxDataPtr.GetPersonalEmail()
                        };
                        crtIdx++;
                    }
                    /* Phone Number as the contact dupe criterion */
                    if (SettingsPtr.MatchContactOnPhone == true &&
                        PxDataPtr.GetContactHomePhone().Length > 0)
                    {
                        // Digits only, as in the company builder, so formatting differences in the
                        // record do not block a match.
                        phone = ExtractFormatlessPhone(PxDataPtr.GetContactHomePhone());
                        if (PxLogPtr != null) PxLogPtr.WL("Extracted phone as: " + phone);

                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.HomePhone, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = optr,
                            Value = phone
                        };
                        crtIdx++;
                    }

                    /* ZipCode as the contact dupe criterion */
                    if (SettingsPtr.MatchContactOnZip == true &&
                        PxDataPtr.GetHomeZip().Length > 0)
                    {
                        // Like the company zip, the home zip is cut to its first five characters
                        // and matched with BeginsWith.
                        zip5 = ExtractZip(PxDataPtr.GetHomeZip(), ref zip4);

                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.HomeZip, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = OperatorEnum.BeginsWith,
                            Value = zip5
                        };
                        crtIdx++;
                    }
                }
                else
                {
                    /* Use email as a contact dupe criterion */
                    if (SettingsPtr.MatchContactOnEmail == true &&
                        PxDataPtr.GetCompanyEmail().Length > 0)
                    {
                        // In this branch the record's company email is matched against the
                        // contact's work email column.
                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.WorkEmail, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = optr,
                            Value = PxDataPtr.GetCompanyEmail()
                        };
                        crtIdx++;
                    }
                    /* Phone Number as the contact dupe criterion */
                    if (SettingsPtr.MatchContactOnPhone == true &&
                        PxDataPtr.GetCompanyPhone().Length > 0)
                    {
                        // The company phone is reduced to digits and matched against the contact's
                        // work phone.
                        phone = ExtractFormatlessPhone(PxDataPtr.GetCompanyPhone());
                        if (PxLogPtr != null) PxLogPtr.WL("Extracted BizPhone as: " + phone);

                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.WorkPhone, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = optr,
                            Value = phone
                        };
                        crtIdx++;
                    }
                    /* ZipCode as the contact dupe criterion */
                    if (SettingsPtr.MatchContactOnZip == true &&
                        PxDataPtr.GetBizZip().Length > 0)
                    {
                        // The business zip is reduced to five characters and matched as a prefix
                        // of the contact's work zip.
                        zip5 = ExtractZip(PxDataPtr.GetBizZip(), ref zip4);

                        cc =
                        ActFm.Lookups.GetCriteriaColumn("Contact",
                                                        Contact.ColumnNames.WorkZip, true);
                        search_criteria[crtIdx] = new Criteria()
                        {
                            LogicalOperator = LogicalOperator.Or,
                            CriteriaColumn = cc,
                            Operator = OperatorEnum.BeginsWith,
                            Value = zip5
                        };
                        crtIdx++;
                    }
                }

                /* Done with criteria - now set the last LogicalOperator */
                search_criteria[crit_sz - 1].LogicalOperator = lastOperator;

                return search_criteria;
            }
            catch (Exception e)
            {
                if (PxLogPtr != null)
                    PxLogPtr.WL("Exception: " + e.Message + " occurred while building company update criteria");
                return null;
            }
        }

        /// <summary>
        /// Reports whether any entry of csUpdateCriteria, read as an integer, equals nDupeFld.
        /// Example: {"3", "7"} with 7 returns true at the second entry. Nothing here catches
        /// exceptions, so a non-numeric entry throws FormatException from Convert.ToInt32 to the
        /// caller.
        /// </summary>
        public bool CheckWhetherDupeFldExists(String[] csUpdateCriteria, int nDupeFld)
        {
            int field = 0;
            // GetLength(0) is the length of this single-dimension array; an empty array skips the
            // loop and returns false.
            for (int i = 0; i < csUpdateCriteria.GetLength(0); i++)
            {
                field = Convert.ToInt32(csUpdateCriteria[i]);
                if (field == nDupeFld)
                    return true;
            }
            return false;
        }


        /**
         * parameter    : <CheckDigit(OPT)==>-<4-digit Extn> from ContactCompanyAddress.Zips 
         * return value : 5-digit Zipcode
         */
        public static string ExtractZip(string FullZip, ref string Zip4)
        {
            // Stays empty when FullZip is null, and Zip4 is then left as the caller passed it.
            string retval = string.Empty;
            string allSeps = " ()!`'*-/\":\"+.\\;_",
                   chDigit;
            /* A zip with separators loses them and keeps its first five characters, as a plain one keeps five digits */
            if (FullZip != null)
            {
                // Example: "12345-6789" contains '-', so Zip4 is cleared and the result is
                // "12345"; the extension is not returned on this path.
                if (FullZip.IndexOfAny(allSeps.ToCharArray()) > -1)
                {
                    Zip4 = string.Empty;
                    // Only '-', ' ' and '+' are removed here, so any other separator from the list
                    // stays in the string and counts toward the five characters.
                    FullZip = FullZip.Trim().Replace("-", "").Replace(" ", "").Replace("+", "");
                    return FullZip.Length > 5 ? FullZip.Substring(0, 5) : FullZip;
                }
                else
                {
                    // A nine-slot buffer pre-filled with spaces holds up to five zip digits and
                    // four extension digits; slots not reached by a digit stay spaces.
                    char[] digits = new char[9];
                    for (int ibx = 0; ibx < digits.Length; ibx++)
                        digits[ibx] = ' ';

                    FullZip = FullZip.Trim();
                    int digitCount = 0;
                    // Letters and other non-digits are skipped, and the loop stops after nine
                    // digits.
                    for (int charidx = 0; charidx < FullZip.Length && digitCount < digits.Length; charidx++)
                    {
                        if (Char.IsDigit(FullZip[charidx]))
                        {
                            digits[digitCount] = FullZip[charidx];
                            digitCount++;
                        }
                    }

                    // Example: "123456789" gives "12345" and Zip4 "6789"; "12345" gives "12345"
                    // and Zip4 of four spaces.
                    string FilteredZip = new string(digits);
                    retval = FilteredZip.Substring(0, 5);
                    Zip4 = FilteredZip.Substring(5, 4);
                    return retval;
                }
            }
            return retval;
        }

        /// <summary>
        /// Keeps the number in a currency string: characters before the first digit are blanked,
        /// after it digits and punctuation stay and everything else is blanked, then the ends are
        /// trimmed and commas removed. Example: "$1,234.50 USD" becomes "1,234.50" after trimming
        /// and "1234.50" as the result. A sign before the first digit, such as '-', is blanked too.
        /// </summary>
        public static string ExtractCurrencyValue(string currencystr)
        {
            char[] charArray = currencystr.ToCharArray();
            bool decFound = false;

            for (int i = 0; i < charArray.Length; i++)
            {
                // decFound becomes true at the first digit and never resets, so it marks whether
                // any digit has been seen so far.
                if (Char.IsDigit(charArray[i]))
                    decFound = true;
                else if ((decFound && !Char.IsPunctuation(charArray[i])) || !decFound)
                    charArray[i] = ' ';
            }
            string newstr = new string(charArray);
            // Blanked characters inside the number are not trimmed, so a space between digits
            // stays in the result.
            return (newstr.Trim().Replace(",", ""));
        }

        /** Find the digits only in the phone string 
         */
        public static string ExtractFormatlessPhone(string phonestr)
        {
            // The caller must pass a non-null string, because ToCharArray is called on it
            // directly.
            char[] charArray = phonestr.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                // Every non-digit becomes a space and the spaces are removed at the end, so "+1
                // (555) 123-4567" becomes "15551234567".
                if (!Char.IsDigit(charArray[i]))
                    charArray[i] = ' ';
            }
            string filteredString = new string(charArray);
            return filteredString.Replace(" ", "");
        }
    }
}
