/*
 * Holds the engine service's settings as a serializable repository object. Every setting is a
 * public property mapped to a camelCase data member name, and the constructor gives each one a
 * default. Equals and GetHashCode give value semantics over the inherited identity and audit
 * fields plus the settings. Equals reaches the inherited fields through the protected
 * AbstractRepositoryObject comparison, then checks the settings one by one; GetHashCode starts
 * from the base hash and folds in the same settings. A property added here must be added to both
 * methods, or equal objects stop having equal hashes.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     Represents EngineService Settings
	/// </summary>
	[DataContract]
	[Resource(Name = "Settings", FullName = "EngineService.Settings")]
	public class EngineServiceSettings : AbstractRepositoryObject
	{
		/// <summary>
		/// These overrides repeat the base class's data member names, so the serialized keys for
		/// the identity and audit fields stay id, createdDate, modifiedDate and modifiedByUserName.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }

		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }

		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }

		[DataMember(Name = "modifiedByUserName")]
		public override string ModifiedByUserName { get; set; }

		/// <summary>
		/// This auto-property holds an array reference, so a caller who sets it and then changes
		/// its own array also changes these settings.
		/// </summary>
		[DataMember(Name = "listenerPorts")]
		public int[] ListenerPorts { get; set; }

		[DataMember(Name = "overlayDocuments")]
		public bool OverlayDocuments { get; set; }

		[DataMember(Name = "autosaveInterval")]
		public int AutosaveInterval { get; set; }

		[DataMember(Name = "documentTimeout")]
		public int DocumentTimeout { get; set; }

		/// <summary>
		/// Equals compares TableFilesDirectory and DocumentDirectory so that null matches only null
		/// and other values match by exact, case-sensitive characters. Two spellings of the same
		/// path therefore differ.
		/// </summary>
		[DataMember(Name = "tableFilesDirectory")]
		public string TableFilesDirectory { get; set; }

		[DataMember(Name = "documentDirectory")]
		public string DocumentDirectory { get; set; }

		[DataMember(Name = "genericUndoBufferMaxSize")]
		public int GenericUndoBufferMaxSize { get; set; }

		[DataMember(Name = "qvLogEnabled")]
		public bool QvLogEnabled { get; set; }

		[DataMember(Name = "globalLogMinuteInterval")]
		public int GlobalLogMinuteInterval { get; set; }

		/// <summary>
		/// The two audit settings use AuditActivityLogVerbosityEnum, while the seven log settings
		/// below use LogVerbosityAuditActivityEnum. The two enums agree only from Off to Warning.
		/// </summary>
		[DataMember(Name = "auditActivityLogVerbosity")]
		public AuditActivityLogVerbosityEnum AuditActivityLogVerbosity { get; set; }

		[DataMember(Name = "auditSecurityLogVerbosity")]
		public AuditActivityLogVerbosityEnum AuditSecurityLogVerbosity { get; set; }

		[DataMember(Name = "serviceLogVerbosity")]
		public LogVerbosityAuditActivityEnum ServiceLogVerbosity { get; set; }

		[DataMember(Name = "systemLogVerbosity")]
		public LogVerbosityAuditActivityEnum SystemLogVerbosity { get; set; }

		[DataMember(Name = "performanceLogVerbosity")]
		public LogVerbosityAuditActivityEnum PerformanceLogVerbosity { get; set; }

		[DataMember(Name = "qixPerformanceLogVerbosity")]
		public LogVerbosityAuditActivityEnum QixPerformanceLogVerbosity { get; set; }

		[DataMember(Name = "auditLogVerbosity")]
		public LogVerbosityAuditActivityEnum AuditLogVerbosity { get; set; }

		[DataMember(Name = "sessionLogVerbosity")]
		public LogVerbosityAuditActivityEnum SessionLogVerbosity { get; set; }

		[DataMember(Name = "trafficLogVerbosity")]
		public LogVerbosityAuditActivityEnum TrafficLogVerbosity { get; set; }

		[DataMember(Name = "allowDataLineage")]
		public bool AllowDataLineage { get; set; }

		/// <summary>
		/// WorkingSetSizeLoPct and WorkingSetSizeHiPct are independent ints (defaults 70 and 90),
		/// and nothing here keeps the low value at or below the high one.
		/// </summary>
		[DataMember(Name = "workingSetSizeLoPct")]
		public int WorkingSetSizeLoPct { get; set; }

		[DataMember(Name = "workingSetSizeHiPct")]
		public int WorkingSetSizeHiPct { get; set; }

		/// <summary>
		/// This is a plain int, not an enum, so any integer is accepted.
		/// </summary>
		[DataMember(Name = "workingSetSizeMode")]
		public int WorkingSetSizeMode { get; set; }

		/// <summary>
		/// Equals compares this with double.Equals, which, unlike ==, treats NaN as equal to NaN,
		/// so a NaN setting still equals itself.
		/// </summary>
		[DataMember(Name = "cpuThrottlePercentage")]
		public double CpuThrottlePercentage { get; set; }

		[DataMember(Name = "standardReload")]
		public bool StandardReload { get; set; }

		/// <summary>
		/// Sixteen core mask ints follow: a base and a Hi value for the ungrouped mask and for Grp1
		/// to Grp3, each with a Persisted twin. All start at -1, and each one is compared and
		/// hashed separately.
		/// </summary>
		[DataMember(Name = "maxCoreMaskPersisted")]
		public int MaxCoreMaskPersisted { get; set; }

		[DataMember(Name = "maxCoreMask")]
		public int MaxCoreMask { get; set; }

		[DataMember(Name = "maxCoreMaskHiPersisted")]
		public int MaxCoreMaskHiPersisted { get; set; }

		[DataMember(Name = "maxCoreMaskHi")]
		public int MaxCoreMaskHi { get; set; }

		[DataMember(Name = "maxCoreMaskGrp1Persisted")]
		public int MaxCoreMaskGrp1Persisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp1")]
		public int MaxCoreMaskGrp1 { get; set; }

		[DataMember(Name = "maxCoreMaskGrp1HiPersisted")]
		public int MaxCoreMaskGrp1HiPersisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp1Hi")]
		public int MaxCoreMaskGrp1Hi { get; set; }

		[DataMember(Name = "maxCoreMaskGrp2Persisted")]
		public int MaxCoreMaskGrp2Persisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp2")]
		public int MaxCoreMaskGrp2 { get; set; }

		[DataMember(Name = "maxCoreMaskGrp2HiPersisted")]
		public int MaxCoreMaskGrp2HiPersisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp2Hi")]
		public int MaxCoreMaskGrp2Hi { get; set; }

		[DataMember(Name = "maxCoreMaskGrp3Persisted")]
		public int MaxCoreMaskGrp3Persisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp3")]
		public int MaxCoreMaskGrp3 { get; set; }

		[DataMember(Name = "maxCoreMaskGrp3HiPersisted")]
		public int MaxCoreMaskGrp3HiPersisted { get; set; }

		[DataMember(Name = "maxCoreMaskGrp3Hi")]
		public int MaxCoreMaskGrp3Hi { get; set; }

		/// <summary>
		/// ObjectTimeLimitSec starts at 60, while the export and reload time limits start at -1.
		/// </summary>
		[DataMember(Name = "objectTimeLimitSec")]
		public int ObjectTimeLimitSec { get; set; }

		[DataMember(Name = "exportTimeLimitSec")]
		public int ExportTimeLimitSec { get; set; }

		[DataMember(Name = "reloadTimeLimitSec")]
		public int ReloadTimeLimitSec { get; set; }

		[DataMember(Name = "createSearchIndexOnReloadEnabled")]
		public bool CreateSearchIndexOnReloadEnabled { get; set; }

		/// <summary>
		/// The three memory limits are long, unlike the int time limits. HyperCubeMemoryLimit
		/// starts at 0 and the other two at -1.
		/// </summary>
		[DataMember(Name = "hyperCubeMemoryLimit")]
		public long HyperCubeMemoryLimit { get; set; }

		[DataMember(Name = "exportMemoryLimit")]
		public long ExportMemoryLimit { get; set; }

		[DataMember(Name = "reloadMemoryLimit")]
		public long ReloadMemoryLimit { get; set; }

		[DataMember(Name = "qrsHttpNotificationPort")]
		public int QrsHttpNotificationPort { get; set; }

		/// <summary>
		/// Sets every property, so a new instance has no null members; ModifiedByUserName and
		/// TableFilesDirectory start as empty strings. Two new instances compare equal as long as
		/// DateTimeUtilities.SQLMinValue yields the same value on each read.
		/// </summary>
		public EngineServiceSettings()
		{
			// ID starts as Guid.Empty, so every new instance carries the same id until one is
			// assigned.
			ID = Guid.Empty;
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			// Each instance gets its own array, so changing one instance's ports through the array
			// leaves other instances untouched.
			ListenerPorts = new int[] { 4747 };
			OverlayDocuments = true;
			AutosaveInterval = 30;
			DocumentTimeout = 28800;
			TableFilesDirectory = "";
			// This is a verbatim string, so each backslash is literal and the path keeps its
			// trailing separator.
			DocumentDirectory = @"C:\ProgramData\Garvovex\Sense\Apps\";
			GenericUndoBufferMaxSize = 100;
			QvLogEnabled = true;
			GlobalLogMinuteInterval = 5;
			AuditActivityLogVerbosity = AuditActivityLogVerbosityEnum.Basic;
			AuditSecurityLogVerbosity = AuditActivityLogVerbosityEnum.Basic;
			ServiceLogVerbosity = LogVerbosityAuditActivityEnum.Info;
			SystemLogVerbosity = LogVerbosityAuditActivityEnum.Info;
			PerformanceLogVerbosity = LogVerbosityAuditActivityEnum.Info;
			QixPerformanceLogVerbosity = LogVerbosityAuditActivityEnum.Off;
			AuditLogVerbosity = LogVerbosityAuditActivityEnum.Off;
			SessionLogVerbosity = LogVerbosityAuditActivityEnum.Info;
			TrafficLogVerbosity = LogVerbosityAuditActivityEnum.Off;
			AllowDataLineage = true;
			WorkingSetSizeLoPct = 70;
			WorkingSetSizeHiPct = 90;
			WorkingSetSizeMode = 2;
			CpuThrottlePercentage = 0.0;
			StandardReload = true;
			MaxCoreMaskPersisted = -1;
			MaxCoreMask = -1;
			MaxCoreMaskHiPersisted = -1;
			MaxCoreMaskHi = -1;
			MaxCoreMaskGrp1Persisted = -1;
			MaxCoreMaskGrp1 = -1;
			MaxCoreMaskGrp1HiPersisted = -1;
			MaxCoreMaskGrp1Hi = -1;
			MaxCoreMaskGrp2Persisted = -1;
			MaxCoreMaskGrp2 = -1;
			MaxCoreMaskGrp2HiPersisted = -1;
			MaxCoreMaskGrp2Hi = -1;
			MaxCoreMaskGrp3Persisted = -1;
			MaxCoreMaskGrp3 = -1;
			MaxCoreMaskGrp3HiPersisted = -1;
			MaxCoreMaskGrp3Hi = -1;
			ObjectTimeLimitSec = 60;
			ExportTimeLimitSec = -1;
			ReloadTimeLimitSec = -1;
			CreateSearchIndexOnReloadEnabled = true;
			HyperCubeMemoryLimit = 0;
			ExportMemoryLimit = -1;
			ReloadMemoryLimit = -1;
			QrsHttpNotificationPort = 4748;
		}

		/// <summary>
		/// Returns true only when obj is an EngineServiceSettings (or a subclass) whose inherited
		/// fields and every setting checked below all match. A single mismatch falls through to the
		/// final return false.
		/// </summary>
		public override bool Equals(object obj)
		{
			// The as cast yields null both for a null obj and for an unrelated type, so both cases
			// reach return false without throwing.
			var other = obj as EngineServiceSettings;
			if (other != null)
			{
				// Because other is typed, this call binds to the protected
				// AbstractRepositoryObject overload, which compares the five inherited fields
				// directly. The runtime type check in the object overload is not applied, so a
				// subclass instance can equal a plain EngineServiceSettings.
				if (base.Equals(other))
				{
					if (OverlayDocuments.Equals(other.OverlayDocuments))
					{
						if (AutosaveInterval.Equals(other.AutosaveInterval))
						{
							if (DocumentTimeout.Equals(other.DocumentTimeout))
							{
								// Both directory strings use the same null-safe test, so a null on
								// one side and an empty string on the other are unequal.
								if (TableFilesDirectory == null ? other.TableFilesDirectory == null : TableFilesDirectory.Equals(other.TableFilesDirectory))
								{
									if (DocumentDirectory == null ? other.DocumentDirectory == null : DocumentDirectory.Equals(other.DocumentDirectory))
									{
										if (GenericUndoBufferMaxSize.Equals(other.GenericUndoBufferMaxSize))
										{
											if (QvLogEnabled.Equals(other.QvLogEnabled))
											{
												if (GlobalLogMinuteInterval.Equals(other.GlobalLogMinuteInterval))
												{
													if (AuditActivityLogVerbosity.Equals(other.AuditActivityLogVerbosity))
													{
														if (AuditSecurityLogVerbosity.Equals(other.AuditSecurityLogVerbosity))
														{
															if (ServiceLogVerbosity.Equals(other.ServiceLogVerbosity))
															{
																if (SystemLogVerbosity.Equals(other.SystemLogVerbosity))
																{
																	if (PerformanceLogVerbosity.Equals(other.PerformanceLogVerbosity))
																	{
																		if (QixPerformanceLogVerbosity.Equals(other.QixPerformanceLogVerbosity))
																		{
																			if (AuditLogVerbosity.Equals(other.AuditLogVerbosity))
																			{
																				if (SessionLogVerbosity.Equals(other.SessionLogVerbosity))
																				{
																					if (TrafficLogVerbosity.Equals(other.TrafficLogVerbosity))
																					{
																						if (AllowDataLineage.Equals(other.AllowDataLineage))
																						{
																							if (WorkingSetSizeLoPct.Equals(other.WorkingSetSizeLoPct))
																							{
																								if (WorkingSetSizeHiPct.Equals(other.WorkingSetSizeHiPct))
																								{
																									if (WorkingSetSizeMode.Equals(other.WorkingSetSizeMode))
																									{
																										if (CpuThrottlePercentage.Equals(other.CpuThrottlePercentage))
																										{
																											if (StandardReload.Equals(other.StandardReload))
																											{
																												if (MaxCoreMaskPersisted.Equals(other.MaxCoreMaskPersisted))
																												{
																													if (MaxCoreMask.Equals(other.MaxCoreMask))
																													{
																														if (MaxCoreMaskHiPersisted.Equals(other.MaxCoreMaskHiPersisted))
																														{
																															if (MaxCoreMaskHi.Equals(other.MaxCoreMaskHi))
																															{
																																if (MaxCoreMaskGrp1Persisted.Equals(other.MaxCoreMaskGrp1Persisted))
																																{
																																	if (MaxCoreMaskGrp1.Equals(other.MaxCoreMaskGrp1))
																																	{
																																		if (MaxCoreMaskGrp1HiPersisted.Equals(other.MaxCoreMaskGrp1HiPersisted))
																																		{
																																			if (MaxCoreMaskGrp1Hi.Equals(other.MaxCoreMaskGrp1Hi))
																																			{
																																				if (MaxCoreMaskGrp2Persisted.Equals(other.MaxCoreMaskGrp2Persisted))
																																				{
																																					if (MaxCoreMaskGrp2.Equals(other.MaxCoreMaskGrp2))
																																					{
																																						if (MaxCoreMaskGrp2HiPersisted.Equals(other.MaxCoreMaskGrp2HiPersisted))
																																						{
																																							if (MaxCoreMaskGrp2Hi.Equals(other.MaxCoreMaskGrp2Hi))
																																							{
																																								if (MaxCoreMaskGrp3Persisted.Equals(other.MaxCoreMaskGrp3Persisted))
																																								{
																																									if (MaxCoreMaskGrp3.Equals(other.MaxCoreMaskGrp3))
																																									{
																																										if (MaxCoreMaskGrp3HiPersisted.Equals(other.MaxCoreMaskGrp3HiPersisted))
																																										{
																																											if (MaxCoreMaskGrp3Hi.Equals(other.MaxCoreMaskGrp3Hi))
																																											{
																																												if (ObjectTimeLimitSec.Equals(other.ObjectTimeLimitSec))
																																												{
																																													if (ExportTimeLimitSec.Equals(other.ExportTimeLimitSec))
																																													{
																																														if (ReloadTimeLimitSec.Equals(other.ReloadTimeLimitSec))
																																														{
																																															if (CreateSearchIndexOnReloadEnabled.Equals(other.CreateSearchIndexOnReloadEnabled))
																																															{
																																																if (HyperCubeMemoryLimit.Equals(other.HyperCubeMemoryLimit))
																																																{
																																																	if (ExportMemoryLimit.Equals(other.ExportMemoryLimit))
																																																	{
																																																		if (ReloadMemoryLimit.Equals(other.ReloadMemoryLimit))
																																																		{
																																																			// Once every earlier setting has matched, this last
																																																			// setting decides the result.
																																																			return QrsHttpNotificationPort.Equals(other.QrsHttpNotificationPort);
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Starts from the base hash of the five inherited fields and XORs in each setting's hash
		/// times 397. Every term uses the same multiplier, so the order of the terms does not
		/// matter and two equal terms cancel: two settings that are both 5 give 1985 ^ 1985 = 0.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets products such as int.MaxValue * 397 wrap instead of throwing when the
			// project builds checked.
			unchecked
			{
				// SchemaPath enters through the base hash, matching base.Equals, which also
				// compares it.
				var hashCode = base.GetHashCode();
				// A bool hashes to 1 or 0, so true adds a term of 397 and false adds nothing.
				hashCode = hashCode ^ (OverlayDocuments.GetHashCode() * 397);
				hashCode = hashCode ^ (AutosaveInterval.GetHashCode() * 397);
				hashCode = hashCode ^ (DocumentTimeout.GetHashCode() * 397);
				// A null string adds 0, the same as leaving the term out.
				hashCode = hashCode ^ ((TableFilesDirectory != null ? TableFilesDirectory.GetHashCode() : 0) * 397);
				hashCode = hashCode ^ ((DocumentDirectory != null ? DocumentDirectory.GetHashCode() : 0) * 397);
				hashCode = hashCode ^ (GenericUndoBufferMaxSize.GetHashCode() * 397);
				hashCode = hashCode ^ (QvLogEnabled.GetHashCode() * 397);
				hashCode = hashCode ^ (GlobalLogMinuteInterval.GetHashCode() * 397);
				hashCode = hashCode ^ (AuditActivityLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (AuditSecurityLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (ServiceLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (SystemLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (PerformanceLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (QixPerformanceLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (AuditLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (SessionLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (TrafficLogVerbosity.GetHashCode() * 397);
				hashCode = hashCode ^ (AllowDataLineage.GetHashCode() * 397);
				hashCode = hashCode ^ (WorkingSetSizeLoPct.GetHashCode() * 397);
				hashCode = hashCode ^ (WorkingSetSizeHiPct.GetHashCode() * 397);
				hashCode = hashCode ^ (WorkingSetSizeMode.GetHashCode() * 397);
				hashCode = hashCode ^ (CpuThrottlePercentage.GetHashCode() * 397);
				hashCode = hashCode ^ (StandardReload.GetHashCode() * 397);
				// With the defaults, each of the sixteen core mask fields contributes -1 * 397 =
				// -397. XORing an even count of equal values gives 0, so together these terms
				// leave the hash unchanged.
				hashCode = hashCode ^ (MaxCoreMaskPersisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMask.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskHiPersisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskHi.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp1Persisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp1.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp1HiPersisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp1Hi.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp2Persisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp2.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp2HiPersisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp2Hi.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp3Persisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp3.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp3HiPersisted.GetHashCode() * 397);
				hashCode = hashCode ^ (MaxCoreMaskGrp3Hi.GetHashCode() * 397);
				hashCode = hashCode ^ (ObjectTimeLimitSec.GetHashCode() * 397);
				// ExportTimeLimitSec and ReloadTimeLimitSec both default to -1, so their two terms
				// cancel in the same way.
				hashCode = hashCode ^ (ExportTimeLimitSec.GetHashCode() * 397);
				hashCode = hashCode ^ (ReloadTimeLimitSec.GetHashCode() * 397);
				hashCode = hashCode ^ (CreateSearchIndexOnReloadEnabled.GetHashCode() * 397);
				hashCode = hashCode ^ (HyperCubeMemoryLimit.GetHashCode() * 397);
				hashCode = hashCode ^ (ExportMemoryLimit.GetHashCode() * 397);
				hashCode = hashCode ^ (ReloadMemoryLimit.GetHashCode() * 397);
				hashCode = hashCode ^ (QrsHttpNotificationPort.GetHashCode() * 397);
				return hashCode;
			}
		}
	}
}
