using System;
#if ACT8
using System.Security;
using System.ComponentModel;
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
public class ContactState
{
	 private  bool  isPrimary;
	 private  bool  isPending;
	 private  long  id;
	 private  long  offset;
	 private  string  displayName;
	 private  bool  isEnabled;
	 private  bool  isLoaded;
	 private  bool  isSaved;
	 private  long  timestamp;
	 private  bool  isLocked;
	 private  bool  isMarked;
	 private  bool  matchCompanyOnZip;
	 private  bool  matchContactOnName;
	 private  bool  matchContactOnCompany;
	 private  bool  matchContactOnPhone;
	 private  bool  matchContactOnZip;
	 private  bool  isDeleted;
	 private  bool  isArchived;
	 private  bool  isShared;
	 private  bool  matchCompanyOnName;
	 private  bool  matchCompanyOnDivision;
	 private  bool  matchCompanyOnPhone;
	 private  bool  matchCompanyOnCity;
	 private  bool  matchContactOnEmail;
	 private  string  remark;
	 private  bool  isVisible;
	 private  bool  isHidden;
	 private  bool  isReadOnly;
	 private  AppKind  callerApp;
	 private  long  duration;
	 private  string  phoneFlagsText;
	 private  string  contactFlagsText;
	public ContactState()
	{
	}
	public   bool  IsPrimary
	{
		get
		{
			{
				return this.isPrimary;
			}
		}
		set
		{
			this.isPrimary = value;
		}
	}
	public   bool IsPending
	{
		get
		{
			{
				return this.isPending;
			}
		}
		set
		{
			this.isPending = value;
		}
	}
	public   long Id
	{
		get
		{
			{
				return this.id;
			}
		}
		set
		{
			this.id = value;
		}
	}
	public   long Offset
	{
		get
		{
			{
				return this.offset;
			}
		}
		set
		{
			this.offset = value;
		}
	}
	public   string DisplayName
	{
		get
		{
			{
				return this.displayName;
			}
		}
		set
		{
			displayName = value;
		}
	}
	public   bool  IsEnabled
	{
		get
		{
			{
				return this.isEnabled;
			}
		}
		set
		{
			isEnabled = value;
		}
	}
	public   bool  IsLoaded
	{
		get
		{
			{
				return this.isLoaded;
			}
		}
		set
		{
			isLoaded = value;
		}
	}
	public   bool  IsSaved
	{
		get
		{
			{
				return this.isSaved;
			}
		}
		set
		{
			isSaved = value;
		}
	}
	public AppKind SetCallerApp(long nCallerApp)
	{
		{
			if (nCallerApp <= 6 && nCallerApp >= 0)
			{
				switch (nCallerApp)
				{
					case 0 : 
					{
						this.callerApp = AppKind.None;
						break;
					}

					case 1 : 
					{
						this.callerApp = AppKind.First;
						break;
					}

					case 2 : 
					{
						this.callerApp = AppKind.Second;
						break;
					}

					case 4 : 
					{
						this.callerApp = AppKind.Fourth;
						break;
					}

					case 3 : 
					{
						this.callerApp = AppKind.Third;
						break;
					}

					case 6 : 
					{
						this.callerApp = AppKind.Sixth;
						break;
					}

					case 5 : 
					{
						this.callerApp = AppKind.Fifth;
						break;
					}
				}
			}
			else
			{
				this.callerApp = AppKind.None;
			}
		}
		return this.CallerApp;
	}
	public   void  SetCallerApp(AppKind callerapp)
	{
		callerApp = callerapp;
	}
	public   AppKind CallerApp
	{
		get
		{
			{
				return this.callerApp;
			}
		}
	}
	public   long Duration
	{
		get
		{
			{
				return this.duration;
			}
		}
		set
		{
			duration = value;
		}
	}
	public   long Timestamp
	{
		get
		{
			{
				return this.timestamp;
			}
		}
		set
		{
			timestamp = value;
		}
	}
	public   string PhoneFlagsText
	{
		get
		{
			{
				return this.phoneFlagsText;
			}
		}
		set
		{
			phoneFlagsText = value;
			UpdatePhoneFlags();
		}
	}
	public   string ContactFlagsText
	{
		get
		{
			{
				return this.contactFlagsText;
			}
		}
		set
		{
			contactFlagsText = value;
			UpdateContactFlags();
		}
	}
	public   bool  IsMarked
	{
		get
		{
			{
				return this.isMarked;
			}
		}
		set
		{
			isMarked = value;
		}
	}
	public   bool  IsLocked
	{
		get
		{
			{
				return this.isLocked;
			}
		}
		set
		{
			isLocked = value;
		}
	}
	public   bool  IsVisible
	{
		get
		{
			{
				return this.isVisible;
			}
		}
		set
		{
			isVisible = value;
		}
	}
	public   bool  IsHidden
	{
		get
		{
			{
				return this.isHidden;
			}
		}
		set
		{
			isHidden = value;
		}
	}
	public   bool  IsReadOnly
	{
		get
		{
			{
				return this.isReadOnly;
			}
		}
		set
		{
			isReadOnly = value;
		}
	}
	public   bool  IsDeleted
	{
		get
		{
			{
				return this.isDeleted;
			}
		}
		set
		{
			isDeleted = value;
		}
	}
	public   bool  IsArchived
	{
		get
		{
			{
				return this.isArchived;
			}
		}
		set
		{
			isArchived = value;
		}
	}
	public   bool  IsShared
	{
		get
		{
			{
				return this.isShared;
			}
		}
		set
		{
			isShared = value;
		}
	}
	public   bool  MatchCompanyOnName
	{
		get
		{
			{
				return this.matchCompanyOnName;
			}
		}
	}
	public   bool  MatchCompanyOnDivision
	{
		get
		{
			{
				return this.matchCompanyOnDivision;
			}
		}
	}
	public   bool  MatchCompanyOnPhone
	{
		get
		{
			{
				return this.matchCompanyOnPhone;
			}
		}
	}
	public   bool  MatchCompanyOnCity
	{
		get
		{
			{
				return this.matchCompanyOnCity;
			}
		}
	}
	public   bool  MatchCompanyOnZip
	{
		get
		{
			{
				return this.matchCompanyOnZip;
			}
		}
	}
	public   bool  MatchContactOnName
	{
		get
		{
			{
				return this.matchContactOnName;
			}
		}
	}
	public   bool  MatchContactOnCompany
	{
		get
		{
			{
				return this.matchContactOnCompany;
			}
		}
	}
	public   bool  MatchContactOnEmail
	{
		get
		{
			{
				return this.matchContactOnEmail;
			}
		}
	}
	public   bool  MatchContactOnPhone
	{
		get
		{
			{
				return this.matchContactOnPhone;
			}
		}
	}
	public   bool  MatchContactOnZip
	{
		get
		{
			{
				return this.matchContactOnZip;
			}
		}
	}
	public   string  Remark
	{
		get
		{
			{
				return this.remark;
			}
		}
		set
		{
			remark = value;
		}
	}
	public   string  CallData { get; set; }
	public   int  LogToUser { get; set; }
	public   int  AddToDb { get; set; }
	public   bool  ShowMainUi { get; set; }
	public   bool  UseCompanyContactName { get; set; }
	public   bool  AutoFillCompany { get; set; }
	public   int  AutoFillCompanyOption { get; set; }
	public   bool  LikeNonSpace { get; set; }
	public   bool  AutoCreateCompany { get; set; }
	public   bool  AutoLinkThisCall { get; set; }
	public   bool  GetRtn { get; set; }
	public   int  IncomingCallOption { get; set; }
	public   string  RtnPrefix { get; set; }
	public   string  RtnSuffix { get; set; }
	public   bool  Broadcast { get; set; }
	public   bool  UseRegex { get; set; }
	public   bool  UseCareTerr { get; set; }
	public   bool  UseStoner { get; set; }
	public   bool  ReplaceRecvGroup { get; set; }
	public   bool  ShowDialogOption { get; set; }
	public   string  DefaultNoUserSelection { get; set; }
	public   ExportMode  CallDirection { get; set; }
	public   ExportMode  ConflictMode { get; set; }
	public   int  DuplicateOption { get; set; }
	public   int  AddressTarget { get; set; }
	public   bool  UseSalutation { get; set; }
	public   bool  UpdateCompanyAddress { get; set; }
	public   bool  UpdateCompanyAltAddress { get; set; }
	public   bool  OpenActivities { get; set; }
	public   bool  ScheduleNewActivity { get; set; }
	public   bool  ShowContact { get; set; }
	public   bool  vcaMatchSolicitors { get; set; }
	public   ExportMode  Mode { get; set; }
	public   int  CondoRegime { get; set; }
	public   string  DBname { get; set; }
	public   string  PluginVersion
	{
		get
		{
			return typeof(ContactState).Assembly.GetName().Version.ToString();
		}
	}
	private  void UpdateContactFlags()
	{
		string[] parts = contactFlagsText.Split(new char[] { '&' });
		matchCompanyOnName = false;
		matchCompanyOnDivision = false;
		matchCompanyOnPhone = false;
		matchCompanyOnCity = false;
		matchCompanyOnZip = false;
		if (ContainsValue(parts, Convert.ToString(6)))
		{
			{
				matchCompanyOnName = true;
			}
		}
		if (ContainsValue(parts, Convert.ToString(8)))
		{
			{
				matchCompanyOnDivision = true;
			}
		}
		if (ContainsValue(parts, Convert.ToString(26)))
		{
			{
				matchCompanyOnPhone = true;
			}
		}
		if (ContainsValue(parts, Convert.ToString(13)))
		{
			{
				matchCompanyOnCity = true;
			}
		}
		if (ContainsValue(parts, Convert.ToString(15)))
		{
			{
				matchCompanyOnZip = true;
			}
		}
	}
	private  void UpdatePhoneFlags()
	{
		string[] strArray = phoneFlagsText.Split(new char[] { '&' });
		matchContactOnName = false;
		matchContactOnCompany = false;
		matchContactOnEmail = false;
		matchContactOnPhone = false;
		matchContactOnZip = false;
		if (ContainsValue(strArray,Convert.ToString(4)))
		{
			{
				matchContactOnName = true;
			}
		}
		if (ContainsValue(strArray,Convert.ToString(6)))
		{
			{
				matchContactOnCompany = true;
			}
		}
		if (ContainsValue(strArray,Convert.ToString(39)))
		{
			{
				matchContactOnEmail = true;
			}
		}
		if (ContainsValue(strArray,Convert.ToString(26)))
		{
			{
				matchContactOnPhone = true;
			}
		}
		if (ContainsValue(strArray,Convert.ToString(15)))
		{
			{
				matchContactOnZip = true;
			}
		}
	}
	private  bool  ContainsValue(string[] items,string value)
	{
		for (int i = 0; i < items.Length; i++)
		{
			{
				if (items[i] == value)
				{
					{
						return true;
					}
				}
			}
		}
		return false;
	}
} // class ContactState 
} // namespace VelviBex 
#pragma warning restore 0108
