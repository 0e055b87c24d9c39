/*
 * Finds or creates a named ACT group and adds a contact to its static members unless it is already
 * there. AddContactsToAGroup calls AddAGroup to obtain the group, then RetrieveGroupContacts to
 * read its members; both match a group by comparing its ToString() to the requested name. Each
 * method catches its own exceptions, logs them through the optional LogWriter and returns null or
 * false, while the isContactInGroup and contactSyncEnabled fields carry state between calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Groups;

using System.Runtime.Remoting.Messaging;

namespace VelviBex
{
    public class GroupContactManager
    {
        public ActFramework Framework;

        private LogWriter logWriter = null;

        /// <summary>
        /// Holds the result of the last membership check and is only updated when the group already
        /// had contacts.
        /// </summary>
        public bool isContactInGroup = false;

        /// <summary>
        /// Checked by AddContactsToAGroup before it touches members; this class only ever sets it
        /// to true.
        /// </summary>
        public bool contactSyncEnabled = true;


        public GroupContactManager(ActFramework actFM)
        {
            Framework = actFM;
        }
        public void SetLogClassPointer(LogWriter pxLog)
        {
            logWriter = pxLog;
        }

        /// <summary>
        /// Returns the first group whose ToString() equals sGroupName exactly (case-sensitive),
        /// creating and saving a new one when there are no groups or none matches; returns null if
        /// any step throws.
        /// </summary>
        public Group AddAGroup(string sGroupName)
        {
            try
            {
                if (logWriter != null) logWriter.WL(String.Intern(@"Entering Add A Group subroutine"));
                Act.Framework.Groups.GroupList groups = Framework.Groups.GetGroups(null);

                Group group = null;
                // With an empty list the group is created here, so group is non-null and the later
                // creation branch is skipped.
                if (groups == null || groups.Count == 0)
                {
                    group = Framework.Groups.CreateGroup();
                    group.Name = sGroupName;
                    group.Update();
                    if ((logWriter != null)) logWriter.WL(String.Intern(@"List of Groups is NULL or Zero.  Created new Static Group labeled ") + sGroupName + String.Intern(@" and will use that."));
                }
                else
                {
                    group = null;
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].ToString() == sGroupName)
                        {
                            if (logWriter != null) logWriter.WL(String.Intern(@"Found our Group.  Now will use it."));
                            group = groups[i];
                            break;
                        }

                    }
                }

                if (group == null)
                {
                    group = Framework.Groups.CreateGroup();
                    group.Name = sGroupName;
                    group.Update();
                    if (logWriter != null) logWriter.WL(String.Intern(@"Could not find the Group labeled, ") + sGroupName + String.Intern(@".  Created a new Group for this plugin to use."));
                }
                else
                {
                    contactSyncEnabled = true;
                }
                return group;
            }
            catch (Exception ex)
            {
                if (logWriter != null) logWriter.WL(String.Intern(@"Exception in AddAGroup. Error: ") + ex.Message + String.Intern(@". End of Error."));
                return null;
            }
        }

        /// <summary>
        /// Returns true even when contactSyncEnabled is false and nothing is added, and false only
        /// when an exception is caught; a null group from AddAGroup surfaces as an exception at
        /// AppendStaticContacts.
        /// </summary>
        public bool AddContactsToAGroup(Contact MyContact, string sGroupName)
        {
            try
            {
                if (logWriter != null) logWriter.WL("Starting Add Contacts To A Group");

                ContactList groupContacts = null;
                Group group;

                group = AddAGroup(sGroupName);

                if ((contactSyncEnabled == true))
                {
                    groupContacts = this.RetrieveGroupContacts(sGroupName);
                    // RetrieveGroupContacts returns null on failure, in which case reading Count
                    // throws and the catch returns false.
                    if (groupContacts.Count == 0)
                    {
                        groupContacts = Framework.Contacts.GetContactAsContactList(MyContact);
                        group.AppendStaticContacts(groupContacts);
                        group.Update();
                    }
                    else
                    {
                        // Membership is decided by Contains on the fetched list, so a contact
                        // already in the group is not appended a second time.
                        isContactInGroup = groupContacts.Contains(MyContact);
                        if (!isContactInGroup)
                        {
                            group.AppendStaticContacts(Framework.Contacts.GetContactAsContactList(MyContact));
                            group.Update();
                            if (logWriter != null) logWriter.WL(String.Intern(@"Added the Contact: ") + sGroupName + String.Intern(@" to the Group: "));
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (logWriter != null) logWriter.WL(String.Intern(@"Exception in AddContactsToAGroup: ") + ex.Message + String.Intern(@". End of Error"));
                return false;
            }
        }

        /// <summary>
        /// Returns the members of the first group whose ToString() equals sGroup, or null when
        /// there are no groups. If no name matches, MyGroup stays null and GetContacts throws; a
        /// null group list also throws at Count, and in both cases the catch logs and null is
        /// returned.
        /// </summary>
        public ContactList RetrieveGroupContacts(string sGroup)
        {
            try
            {
                Act.Framework.Groups.GroupList groups = Framework.Groups.GetGroups(null);
                if (groups.Count != 0)
                {
                    Group MyGroup = null;

                    for (Int32 i = 0; i < groups.Count; i++)
                    {
                        if (sGroup == groups[i].ToString())
                        {
                            MyGroup = groups[i];
                            break;
                        }
                    }
                    ContactList currentContacts = MyGroup.GetContacts(null);
                    return currentContacts;
                }
            }
            catch (Exception ex)
            {
                if (logWriter != null) logWriter.WL(String.Intern(@"Exception in RetrieveGroupContacts: ") + ex.Message + String.Intern(@". End of Error"));
            }
            return null;
        }




    }
}
