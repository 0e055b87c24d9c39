using System;
using System.Text;
#if ACT8
using System.Security;
using Act.Backup;
using Act.Shared.Engines;
using Act.UI.Contacts.Models;
using Act.UI.Contacts;
using Act.UI.Shared;
using Act.UI.Selection.Engine;
using Act.UI.Selection.Commands;
using Act.UI.Selection.Controls;
using Act.UI.Email;
using Act.Unicode;
using Act.Framework.EventLogging;
using Act.Framework.Extensibility;
using Act.Framework.PublicApi.Security;
using Act.Framework.PublicApi.People;
using Act.Framework.Shared.Extensibility;
using Act.Framework.Shared.Logging;
using Act.Framework.Shared.SmartImport;
using Act.Security;
using Act.Shared.Collections;
using Act.Shared.Contacts;
using Act.UI.Contacts.Views;
#endif
using System.Windows.Forms;
#pragma warning disable 0108
namespace VelviBex 
{
public class ContactRecord
{
	 private  string[,]  countries;
	 private  string[]  values;
	public ContactRecord()
	{
		string[,] table = new string[10,2];
		table[0,0] = string.Intern(StringLookup.GetString("",1469143124));
		table[0,1] = string.Intern(StringLookup.GetString("",240553280));
		table[1,0] = string.Intern(StringLookup.GetString("",645770093));
		table[1,1] = string.Intern(StringLookup.GetString("",1908325177));
		table[2,0] = string.Intern(StringLookup.GetString("",824615646));
		table[2,1] = string.Intern(StringLookup.GetString("",740662079));
		table[3,0] = string.Intern(StringLookup.GetString("",304490449));
		table[3,1] = string.Intern(StringLookup.GetString("",1837753502));
		table[4,0] = string.Intern(StringLookup.GetString("",1630186078));
		table[4,1] = string.Intern(StringLookup.GetString("",2095334473));
		table[5,0] = string.Intern(StringLookup.GetString("",1319864534));
		table[5,1] = string.Intern(StringLookup.GetString("",1139713653));
		table[6,0] = string.Intern(StringLookup.GetString("",1428650980));
		table[6,1] = string.Intern(StringLookup.GetString("",1615622874));
		table[7,0] = string.Intern(StringLookup.GetString("",919153110));
		table[7,1] = string.Intern(StringLookup.GetString("",346515951));
		table[8,0] = string.Intern(StringLookup.GetString("",303943406));
		table[8,1] = string.Intern(StringLookup.GetString("",1560265919));
		table[9,0] = string.Intern(StringLookup.GetString("",251242050));
		table[9,1] = string.Intern(StringLookup.GetString("",69768105));
		this.countries = table;
		this.ReallocDataArr();
	}
	public  void  ReallocDataArr()
	{
		this.values = new string[627 + 1];
		for (int i = 0; i < this.values.Length; i++)
		{
			this.values[i] = "";
		}
	}
	public  int  SetDataArr(string rawdata, params char[] szSep)
	{
		if (szSep.Length <= 0)
		{
			{
				return 0;
			}
		}
		this.values = rawdata.Split(szSep);
		return this.values.Length;
	}
	public  bool  SerializeForPrd(ref string csFullString)
	{
		try
		{
			{
				for (int i = 0; i < this.values.Length; i++)
				{
					string item = this.values[i];
					if (item != null && item.Length != 0)
					{
						item = item.Replace(string.Intern(StringLookup.GetString("",942986433)), string.Intern(StringLookup.GetString("",844859877)));
						csFullString = csFullString + item + string.Intern(StringLookup.GetString("",505969008));
					}
					else
					{
						item = string.Intern(StringLookup.GetString("",1900461147));
						csFullString = csFullString + item;
					}
				}
			}
			return true;
		}
		catch
		{
		}
		return false;
	}
	public  bool  HasData()
	{
		return !(this.values.Length == 0);
	}
	public  int  GetIdStatus()
	{
		return 1;
	}
	public  string  GetCommand()
	{
		if (this.values.Length > 0)
		{
			{
				return values[0];
			}
		}
		return "";
	}
	public  string  GetFirstName()
	{
		if (this.values.Length > 1)
		{
			{
				return values[1];
			}
		}
		return "";
	}
	public  string  GetSalutation()
	{
		if (this.values.Length > 85)
		{
			{
				return values[85];
			}
		}
		return "";
	}
	public  string  GetContact()
	{
		if (this.values.Length > 4)
		{
			{
				string r = (this.values[4].Length == 0) ? (this.values[1] + (string.Intern(StringLookup.GetString("",619383029)) + this.values[2])) : (this.values[4]);
				return r.Trim();
			}
		}
		return "";
	}
	public  string  GetCompany()
	{
		if (this.values.Length > 6)
		{
			{
				return values[6];
			}
		}
		return "";
	}
	public  string  GetJobTitle()
	{
		if (this.values.Length > 7)
		{
			{
				return values[7];
			}
		}
		return "";
	}
	public  string  GetDivision()
	{
		if (this.values.Length > 8)
		{
			{
				return values[8];
			}
		}
		return "";
	}
	public  string  GetBizAddress1()
	{
		if (this.values.Length > 9)
		{
			{
				return values[9];
			}
		}
		return "";
	}
	public  string  GetBizAddress2()
	{
		if (this.values.Length > 10)
		{
			{
				return values[10];
			}
		}
		return "";
	}
	public  string  GetBizAddress3()
	{
		if (this.values.Length > 11)
		{
			{
				return values[11];
			}
		}
		return "";
	}
	public  string  GetHomeAddress1()
	{
		if (this.values.Length > 18)
		{
			{
				return values[18];
			}
		}
		return "";
	}
	public  string  GetHomeAddress2()
	{
		if (this.values.Length > 19)
		{
			{
				return values[19];
			}
		}
		return "";
	}
	public  string  GetHomeAddress3()
	{
		if (this.values.Length > 20)
		{
			{
				return values[20];
			}
		}
		return "";
	}
	public  string  GetBizCity()
	{
		if (this.values.Length > 13)
		{
			{
				return values[13];
			}
		}
		return "";
	}
	public  string  GetHomeCity()
	{
		if (this.values.Length > 21)
		{
			{
				return values[21];
			}
		}
		return "";
	}
	public  string  GetBizState()
	{
		if (this.values.Length > 14)
		{
			{
				return values[14];
			}
		}
		return "";
	}
	public  string  GetHomeState()
	{
		if (this.values.Length > 22)
		{
			{
				return values[22];
			}
		}
		return "";
	}
	public  string  GetBizZip()
	{
		if (this.values.Length > 15)
		{
			{
				return values[15];
			}
		}
		return "";
	}
	public  string  GetHomeZip()
	{
		if (this.values.Length > 23)
		{
			{
				return values[23];
			}
		}
		return "";
	}
	public  string  GetBizCountry()
	{
		if (this.values.Length > 16)
		{
			{
				string str = null;
				string country = values[16];
				if (country.Length == 0)
				{
					{
						return country;
					}
				}
				country = country.ToLower();
				for (int i = 0; (i < (this.countries.Length / 2)); i++)
				{
					str = this.countries.GetValue(i,1).ToString();
					if (str.IndexOf(country + string.Intern(StringLookup.GetString("",1423816933))) >= 0)
					{
						country = this.countries.GetValue(i,0).ToString();
						break;
					}
				}
				return country;
			}
		}
		return "";
	}
	public  string  GetHomeCountry()
	{
		if (this.values.Length > 24)
		{
			{
				string value = null;
				string country = values[24];
				if (country.Length == 0)
				{
					{
						return country;
					}
				}
				country = country.ToLower();
				for (int i = 0; i < this.countries.Length / 2; i++)
				{
					value = this.countries.GetValue(i, 1).ToString();
					if (value.IndexOf(country + string.Intern(StringLookup.GetString("",600919379))) >= 0)
					{
						country = this.countries.GetValue(i,0).ToString();
						break;
					}
				}
				return country;
			}
		}
		return "";
	}
	public  string  GetContactMainPhone()
	{
		if (this.values.Length > 26)
		{
			{
				return values[26];
			}
		}
		return "";
	}
	public  string  GetContactMainPhoneExt()
	{
		if (this.values.Length > 34)
		{
			{
				return values[34];
			}
		}
		return "";
	}
	public  string  GetContactHomePhone()
	{
		if (this.values.Length > 28)
		{
			{
				return values[28];
			}
		}
		return "";
	}
	public  string  GetContactAltPhone()
	{
		if (this.values.Length > 29)
		{
			{
				return values[29];
			}
		}
		return "";
	}
	public  string  GetCompanyPhone()
	{
		if (this.values.Length > 26)
		{
			{
				return values[26];
			}
		}
		return "";
	}
	public  string  GetCompanyPhoneExt()
	{
		if (this.values.Length > 34)
		{
			{
				return values[34];
			}
		}
		return "";
	}
	public  string  GetPersonalEmail()
	{
		if (this.values.Length > 118)
		{
			{
				return values[118];
			}
		}
		return "";
	}
	public  string  GetCompanyEmail()
	{
		if (this.values.Length > 39)
		{
			{
				return values[39];
			}
		}
		return "";
	}
	public  string  GetCompanyFax()
	{
		if (this.values.Length > 31)
		{
			{
				return values[31];
			}
		}
		return "";
	}
	public  string  GetContactFax()
	{
		if (this.values.Length > 31)
		{
			{
				return values[31];
			}
		}
		return "";
	}
	public  string  GetCompanyWeb()
	{
		if (this.values.Length > 35)
		{
			{
				return values[35];
			}
		}
		return "";
	}
	public  string  GetContactWeb()
	{
		if (this.values.Length > 36)
		{
			{
				return values[36];
			}
		}
		return "";
	}
	public  string  GetContactMobile()
	{
		if (this.values.Length > 120)
		{
			{
				return values[120];
			}
		}
		return "";
	}
	public  string  GetContactPager()
	{
		if (this.values.Length > 119)
		{
			{
				return values[119];
			}
		}
		return "";
	}
	public  string  GetNotes()
	{
		if (this.values.Length > 59)
		{
			{
				return values[59];
			}
		}
		return "";
	}
	public  string  GetAttachmentPath()
	{
		if (this.values.Length > 127)
		{
			{
				return values[127];
			}
		}
		return "";
	}
	public  string  GetActivityPath()
	{
		if (this.values.Length > 126)
		{
			{
				return values[126];
			}
		}
		return "";
	}
	public  string  GetGroupName()
	{
		if (this.values.Length > 32)
		{
			{
				return values[32];
			}
		}
		return "";
	}
	public  string  GetUserField(int capid)
	{
		if (this.values.Length > capid)
		{
			{
				return values[capid];
			}
		}
		return "";
	}
	public  bool  SetSalutation(string newdata)
	{
		if (this.values.Length > 85)
		{
			{
				this.values[85] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContact(string newdata)
	{
		if (this.values.Length > 4)
		{
			{
				this.values[4] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetFirstName(string newdata)
	{
		if (this.values.Length > 1)
		{
			{
				this.values[1] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetLastName(string newdata)
	{
		if (this.values.Length > 2)
		{
			{
				this.values[2] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetMiddleName(string newdata)
	{
		if (this.values.Length > 3)
		{
			{
				this.values[3] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompany(string newdata)
	{
		if (this.values.Length > 6)
		{
			{
				this.values[6] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetJobTitle(string newdata)
	{
		if (this.values.Length > 7)
		{
			{
				this.values[7] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetDivision(string newdata)
	{
		if (this.values.Length > 8)
		{
			{
				this.values[8] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizAddress1(string newdata)
	{
		if (this.values.Length > 9)
		{
			{
				this.values[9] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeAddress1(string newdata)
	{
		if (this.values.Length > 18)
		{
			{
				this.values[18] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizAddress2(string newdata)
	{
		if (this.values.Length > 10)
		{
			{
				this.values[10] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeAddress2(string newdata)
	{
		if (this.values.Length > 19)
		{
			{
				this.values[19] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizAddress3(string newdata)
	{
		if (this.values.Length > 11)
		{
			{
				this.values[11] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeAddress3(string newdata)
	{
		if (this.values.Length > 20)
		{
			{
				this.values[20] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizCity(string newdata)
	{
		if (this.values.Length > 13)
		{
			{
				this.values[13] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeCity(string newdata)
	{
		if (this.values.Length > 21)
		{
			{
				this.values[21] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizState(string newdata)
	{
		if (this.values.Length > 14)
		{
			{
				this.values[14] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeState(string newdata)
	{
		if (this.values.Length > 22)
		{
			{
				this.values[22] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizZip(string newdata)
	{
		if (this.values.Length > 15)
		{
			{
				this.values[15] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeZip(string newdata)
	{
		if (this.values.Length > 23)
		{
			{
				this.values[23] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizCountry(string newdata)
	{
		if (this.values.Length > 16)
		{
			{
				this.values[16] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetHomeCountry(string newdata)
	{
		if (this.values.Length > 24)
		{
			{
				this.values[24] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactMainPhone(string newdata)
	{
		if (this.values.Length > 26)
		{
			{
				this.values[26] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactMainPhoneExt(string newdata)
	{
		if (this.values.Length > 34)
		{
			{
				this.values[34] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactHomePhone(string newdata)
	{
		if (this.values.Length > 28)
		{
			{
				this.values[28] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactAltPhone(string newdata)
	{
		if (this.values.Length > 29)
		{
			{
				this.values[29] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompanyPhone(string newdata)
	{
		if (this.values.Length > 26)
		{
			{
				this.values[26] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompanyPhoneExt(string newdata)
	{
		if (this.values.Length > 34)
		{
			{
				this.values[34] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetPersonalEmail(string newdata)
	{
		if (this.values.Length > 118)
		{
			{
				this.values[118] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompanyEmail(string newdata)
	{
		if (this.values.Length > 39)
		{
			{
				this.values[39] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompanyFax(string newdata)
	{
		if (this.values.Length > 31)
		{
			{
				this.values[31] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactFax(string newdata)
	{
		if (this.values.Length > 31)
		{
			{
				this.values[31] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetCompanyWeb(string newdata)
	{
		if (this.values.Length > 35)
		{
			{
				this.values[35] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactWeb(string newdata)
	{
		if (this.values.Length > 36)
		{
			{
				this.values[36] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactMobile(string newdata)
	{
		if (this.values.Length > 120)
		{
			{
				this.values[120] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetContactPager(string newdata)
	{
		if (this.values.Length > 119)
		{
			{
				this.values[119] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetNotes(string newdata)
	{
		if (this.values.Length > 59)
		{
			{
				this.values[59] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetGroupName(string newdata)
	{
		if (this.values.Length > 32)
		{
			{
				this.values[32] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetAttachmentPath(string newdata)
	{
		if (this.values.Length > 127)
		{
			{
				this.values[127] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetActivityPath(string newdata)
	{
		if (this.values.Length > 126)
		{
			{
				this.values[126] = newdata;
				return true;
			}
		}
		return false;
	}
	public  bool  SetBizRHomeFlag(string newdata)
	{
		if (this.values.Length > 104)
		{
			{
				this.values[104] = newdata;
				return true;
			}
		}
		return false;
	}
} // class ContactRecord 
} // namespace VelviBex 
#pragma warning restore 0108
