/*
 * Reads and writes rules stored as DObj nodes in a tree under O_RuleSets._DObj, arranged as rule
 * set, group, profile, rule. Rules are converted between C_Rule wrappers and RuleInfo objects by
 * RuleInfoFromClass and FillClassFromRuleInfo, and the read paths sort results with
 * RuleInfoComparer. GetRulesForComputer and GetRulesForSqlServer first decide which profiles
 * apply, either the item's own or those of its parent group, and then collect the enabled rules of
 * each profile. Most methods catch every exception, log it and return a default such as an empty
 * list, null, 0 or false, so failures are visible only in the log.
 */
using System;
using System.Collections.Generic;
using NSESMSettings.NSProcessing.NSRuleSets;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.ProfilesSettings;
using renrorel.ComputersSettings;
using renrorel.FiltersSettings;
using renrorel.SQLServerAudit;

namespace renrorel.RulesSettings {
	public class RulesManager {
		/// <summary>
		/// Looks up the id under the rule sets and returns the highest "Priority" among its child
		/// nodes; for priorities 3, 7 and 5 the result is 7. An unknown id, no children, or only
		/// values at or below 0 give 0.
		/// </summary>
		public int GetMaxPriorityForProfile(Guid ruleSetId) {
			int maxPriority = 0;
			try {
				DObj ruleset = O_RuleSets._DObj.LookupObjectById(ruleSetId);
				if (ruleset != null) {
					foreach (DObj rule in ruleset.Objs.Values) {
						// Each child must hold an int "Priority"; if a cast fails, the catch logs
						// it and the maximum found so far is returned.
						if ((int)rule["Priority"] > maxPriority) {
							maxPriority = (int)rule["Priority"];
						}
					}
				} else {
					LANDETROLog.LogWarning("Cannot find profile with id '{0}'", ruleSetId);
				}
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}

			return maxPriority;
		}

		/// <summary>
		/// Returns a collection of all rules for a specified profile.
		/// </summary>
		/// <param name="profileId"></param>
		/// <returns></returns>
		public List<RuleInfo> GetRulesForProfile(Guid profileId) {
			List<RuleInfo> rulesList = new List<RuleInfo>();
			LANDETROLog.LogInfo("Getting rules for profile: {0}", profileId);
			try {
				// There is no null check, so an unknown profile id throws inside the try, gets
				// logged, and an empty list is returned.
				DObj profile = O_RuleSets._DObj.LookupObjectById(profileId);
				foreach (DObj rule in profile.Objs.Values) {
					RuleInfo ruleInfo = RuleInfoFromClass(new C_Rule(profile.GetFullName(), rule.Name));
					// Rules whose conversion failed come back as null and are left out instead of
					// aborting the whole list.
					if (ruleInfo != null) {
						rulesList.Add(ruleInfo);
					}
				}
				SortRuleInfos(ref rulesList);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
			LANDETROLog.LogInfo("Rules obtained.");
			return rulesList;
		}

		/// <summary>
		/// Converts RuleCLass to RuleInfo
		/// </summary>
		/// <param name="ruleClass"></param>
		/// <returns></returns>
		private RuleInfo RuleInfoFromClass(C_Rule ruleClass) {
			// Any failure while copying, including the filter lookup, makes this return null so
			// callers can skip the rule rather than use a half-filled one.
			RuleInfo ruleInfo = null;
			try {
				LANDETROLog.LogInfo("Converting rule {0}", ruleClass.Name);
				ruleInfo = new RuleInfo();
				ruleInfo.ActionType = ruleClass.ActionType;
				ruleInfo.ActionProfileId = ruleClass.ActionProfileId;
				ruleInfo.Description = ruleClass.Description;
				ruleInfo.Enabled = ruleClass.Enabled;
				ruleInfo.EnableThreshold = ruleClass.EnableThreshold;
				ruleInfo.ThresholdMode = ruleClass.ThresholdMode;
				ruleInfo.EventsLogsIds = ruleClass.EventLogsIds;
				// Id and ProfileId come from the node and its parent in the tree, not from stored
				// values.
				ruleInfo.Id = ruleClass._DObj.Id;
				ruleInfo.Importance = ruleClass.Importance;
				ruleInfo.Name = ruleClass.Name;
				// The stored int values are cast straight to NOTType and RuleType.
				ruleInfo.NormalOperationalTime = (NOTType)ruleClass.NormalOperationalTime;
				ruleInfo.Priority = ruleClass.Priority;
				ruleInfo.ProfileId = ruleClass._DObj.Parent.Id;
				ruleInfo.Tag = ruleClass.Tag;
				ruleInfo.ThresholdInterval = ruleClass.ThresholdInterval;
				ruleInfo.ThresholdOccurrences = ruleClass.ThresholdOccurrences;
				ruleInfo.Type = (RuleType)ruleClass.Type;
				ruleInfo.W3CFolders = ruleClass.W3CFolders;
				ruleInfo.Filter = FiltersSettings.FiltersSettings.GetFilterForRule(ruleInfo.Id);								
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
				ruleInfo = null;
			}
			return ruleInfo;
		}

		/// <summary>
		/// Fills in the rule class with info from rule info object.
		/// </summary>
		/// <param name="ruleClass"></param>
		/// <returns></returns>
		private void FillClassFromRuleInfo(C_Rule ruleClass, RuleInfo ruleInfo) {
			try {
				LANDETROLog.LogInfo("Converting rule {0}", ruleInfo.Name);
				ruleClass.ActionProfileId = ruleInfo.ActionProfileId;
				ruleClass.ActionType = ruleInfo.ActionType;
				ruleClass.Description = ruleInfo.Description;
				ruleClass.Enabled = ruleInfo.Enabled;
				ruleClass.EnableThreshold = ruleInfo.EnableThreshold;
				ruleClass.ThresholdMode = ruleInfo.ThresholdMode;
				ruleClass.EventLogsIds = ruleInfo.EventsLogsIds;
				ruleClass.Importance = ruleInfo.Importance;
				ruleClass.Name = ruleInfo.Name;
				ruleClass.NormalOperationalTime = (int)ruleInfo.NormalOperationalTime;
				ruleClass.Priority = ruleInfo.Priority;
				ruleClass.Tag = ruleInfo.Tag;
				ruleClass.ThresholdInterval = ruleInfo.ThresholdInterval;
				ruleClass.ThresholdOccurrences = ruleInfo.ThresholdOccurrences;
				ruleClass.Type = (int)ruleInfo.Type;
				ruleClass.W3CFolders = ruleInfo.W3CFolders;

				// A rule whose filter has no id gets a "Filter" child node looked up or created
				// under the rule node, and that id is written back into the caller's RuleInfo
				// before UpdateFilter runs.
				if (Guid.Empty == ruleInfo.Filter.Id) {
					DObj filter = ruleClass._DObj.LookupOrCreateObjectByName("Filter");
					ruleInfo.Filter.Id = filter.Id;
				}
				FiltersSettings.FiltersSettings.UpdateFilter(ruleInfo.Filter);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Sets a collection of rules for a specified profile.
		/// </summary>
		/// <param name="profileId"></param>
		/// <param name="rules"></param>
		public void SetRulesForProfile(Guid profileId, List<RuleInfo> rules) {
			try {
				// The profile is looked up through ConfigMgr.Settings here, and rule names are
				// passed unchanged; an exception stops the loop, and the rules already handled
				// stay written.
				DObj profile = ConfigMgr.Settings.LookupObjectById(profileId);
				string profileFullName = profile.GetFullName();							
				foreach (RuleInfo ruleInfo in rules) {
					C_Rule rule = new C_Rule(profileFullName, ruleInfo.Name);
					FillClassFromRuleInfo(rule, ruleInfo);
					// The rule node is attached to the profile only after its fields have been
					// filled.
					rule._DObj.Parent = profile;
				}
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Gets a sorted collection of rules for a specified profile.
		/// </summary>
		/// <param name="profileId"></param>
		/// <returns></returns>
		public List<RuleInfo> GetRulesForProfileByType(Guid profileId) {
			// Same result as GetRulesForProfile except for the tree it looks in, but any failure
			// clears partial results so callers get all rules or none.
			List<RuleInfo> resultRuleInfos = new List<RuleInfo>();
			try {
				LANDETROLog.LogInfo("Getting rules for profile.");
				DObj profile = ConfigMgr.Settings.LookupObjectById(profileId);
				string profileFullName = profile.GetFullName();							
				foreach (DObj ruleClass in profile.Objs.Values) {
					C_Rule rule = new C_Rule(profileFullName, ruleClass.Name);
					RuleInfo ruleInfo = RuleInfoFromClass(rule);
					if (ruleInfo != null) {
						resultRuleInfos.Add(ruleInfo);
					}
				}
				SortRuleInfos(ref resultRuleInfos);				
				LANDETROLog.LogInfo("{0} rules retreived for profile.", resultRuleInfos.Count);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
				resultRuleInfos.Clear();
			}
			return resultRuleInfos;
		}

		/// <summary>
		/// Gets the rule by its id.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public RuleInfo GetRuleById(Guid id) {
			RuleInfo ruleInfo = null;
			try {
				// The rule node's parent is taken as its profile; an unknown id throws inside the
				// try and null is returned after logging.
				DObj ruleClass = O_RuleSets._DObj.LookupObjectById(id);
				DObj profileClass = ruleClass.Parent;
				ruleInfo = RuleInfoFromClass(new C_Rule(profileClass.GetFullName(), ruleClass.Name)); 
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
			
			return ruleInfo;
		}

		/// <summary>
		/// Checks if rule with specified name exists for a profile.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
        public bool CheckIfRuleExists(RuleType type, string name) {
			// Guid.Empty as excludeId means no existing rule is skipped unless one has an empty
			// id.
			return CheckIfRuleExists(type, name, Guid.Empty);
		}
		
		/// <summary>
		/// Checks if rule with specified name exists for a profile.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="excludeId">Used for excluding one rule from checking, used when checking if rules are really unique.</param>
		/// <returns></returns>
		public bool CheckIfRuleExists(RuleType type, string name, Guid excludeId) {
			bool ruleNameExists = false;
			try {
				// Rule nodes are keyed by sanitized names (AddRule and DuplicateRule store them
				// that way), so the candidate name is sanitized before comparing.
				string sanitizedName = Utils.SanitizeString(name);
				// Go through rule sets:
				foreach (DObj ruleSetClass in O_RuleSets._DObj.Objs.Values) {
					// Go to all local server rules:
                    if (RuleType.AllTypes == type || (RuleType)ruleSetClass.Vals["Type"].Value == type)
                    {
                        foreach (DObj groupClass in ruleSetClass.Objs.Values)
                        {
                            foreach (DObj profileClass in groupClass.Objs.Values)
                            {
                                // If we found at least one rule with specified name, than it already exists:
                                if (profileClass.Objs.ContainsKey(sanitizedName) && profileClass.Objs[sanitizedName].Id != excludeId)
                                {
                                    ruleNameExists = true;
                                }
                                // The flag is checked at every loop level so the first match ends
                                // the whole search.
                                if (ruleNameExists)
                                    break;
                            }
                            if (ruleNameExists)
                                break;
                        }
                        if (ruleNameExists)
                            break;
                    }
				}
			} catch (Exception ex) {
				// Any error during the search is reported as "does not exist".
				ruleNameExists = false;
				LANDETROLog.LogException(ex);
			}
			
			return ruleNameExists;
		}

		/// <summary>
		/// Adds the specified rule.
		/// </summary>
		/// <param name="rule"></param>
		public void AddRule(RuleInfo rule) {
			try {
				Guid profileId = rule.ProfileId;
				// The target profile comes from rule.ProfileId; an unknown id only logs a warning
				// and writes nothing.
				DObj profile = O_RuleSets._DObj.LookupObjectById(profileId);
				if (profile != null) {
					string profileFullName = profile.GetFullName();
					LANDETROLog.LogInfo("Adding rule '{0}' for profile '{1}'", rule.Name, profileFullName);
					// The wrapper is keyed by the sanitized name, and FillClassFromRuleInfo then
					// copies every field, including the raw name, into it.
					C_Rule ruleClass = new C_Rule(profileFullName, Utils.SanitizeString(rule.Name));
					FillClassFromRuleInfo(ruleClass, rule);
				} else {
					LANDETROLog.LogWarning("Cannot find profile specified by id '{0}', aborting.", profileId);
				}
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Duplicates the rule under a new name.
		/// </summary>
		/// <param name="profileId">Id of current profile. This parameter is import so that we don't need to search for it.</param>
		/// <param name="rule"></param>
		/// <param name="newName"></param>
		public void DuplicateRule(Guid profileId, RuleInfo rule, string newName) {
			try {
				DObj profile = O_RuleSets._DObj.LookupObjectById(profileId);
				if (profile != null) {
					// The clone is keyed by the sanitized new name while its "Name" value keeps
					// the raw text; Objs.Add throws if the key is already used, which is logged
					// and leaves the profile unchanged. An unknown profile id does nothing.
					DObj ruleToDuplicate = O_RuleSets._DObj.LookupObjectById(rule.Id);
					ruleToDuplicate = ruleToDuplicate.CloneObject();
					ruleToDuplicate.Name = Utils.SanitizeString(newName);
					ruleToDuplicate["Name"] = newName;					
					profile.Objs.Add(ruleToDuplicate.Name, ruleToDuplicate);
				}
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Updates a specified rule.
		/// </summary>
		/// <param name="rule"></param>
		public void UpdateRule(RuleInfo rule) {
			try {
				DObj existingRule = O_RuleSets._DObj.LookupObjectById(rule.Id);
				// A rename is needed only when the sanitized names differ; if a sibling already
				// uses the new key the whole update is abandoned, including the field changes.
				if (existingRule.Name != Utils.SanitizeString(rule.Name)) {
					DObj profileClass = existingRule.Parent;
					if (profileClass.Objs.ContainsKey(Utils.SanitizeString(rule.Name))) {
						LANDETROLog.LogWarning("A rule named '{0}' already exists, aborting.", rule.Name);
						return;
					}
					// The node is removed and re-added under its new key so the profile's
					// dictionary stays keyed by the current name; IsModified marks the profile as
					// changed.
					profileClass.Objs.Remove(existingRule.Name);
					existingRule.Name = Utils.SanitizeString(rule.Name);
					profileClass.Objs.Add(existingRule.Name, existingRule);
					profileClass.IsModified = true;
				}
				// AddRule then writes the remaining fields through the profile named by
				// rule.ProfileId.
				AddRule(rule);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Deletes the specified rule.
		/// </summary>
		/// <param name="rule"></param>
		public void DeleteRule(RuleInfo rule) {
			try {
				O_RuleSets._DObj.DeleteObjectById(rule.Id);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}

		/// <summary>
		/// Gets the log rules for computer.
		/// </summary>
		/// <param name="computerName"></param>
		/// <returns></returns>
		public List<RuleInfo> GetRulesForComputer(string computerName, RuleType type) {
			// Default profiles are loaded before the lookup; an unknown computer name gives an
			// empty list.
			RuleInfo.LoadDefaultProfiles();
			LANDETROLog.LogInfo("Getting rules for computer {0}", computerName);
			ComputersManager computerManager;
			List<RuleInfo> rules = new List<RuleInfo>();
			computerManager = new ComputersManager();
			LANDETROLog.LogInfo("Getting computer by name");
			ComputerInfo computer = computerManager.GetComputerByName(computerName);
			if (computer != null) {
				return GetRulesForComputer(computer.Id, type);
			} else {
				return rules;
			}
		}

		/// <summary>
		/// Gets the log rules for computer.
		/// </summary>
		/// <param name="computerId"></param>
		/// <returns></returns>
		public List<RuleInfo> GetRulesForComputer(Guid computerId, RuleType type) {
			List<RuleInfo> rules = new List<RuleInfo>();
			try {
				ComputersManager computerManager = new ComputersManager();
				ComputerInfo computer;
				ProfilesManager profileManager = new ProfilesManager();
				LANDETROLog.LogInfo("Getting computer by id, {0}", computerId);
				computer = computerManager.GetComputerById(computerId);
				bool inheritSettings = false;
				// Defaults used when type matches no case below, such as RuleType.AllTypes: the
				// computer's own profiles, filtered as Windows event profiles.
				ProfileType profileType = ProfileType.WindowsEvents;
				// Get the profiles:
				switch (type) {
					case RuleType.WindowsEvents:
						inheritSettings = computer.WindowsEventsInheritSettings;
						profileType = ProfileType.WindowsEvents;
						break;
					case RuleType.SyslogEvents:
						inheritSettings = computer.SyslogInheritSettings;
						profileType = ProfileType.SyslogEvents;
						break;
					case RuleType.W3CLogs:
						inheritSettings = computer.W3CInheritSettings;
						profileType = ProfileType.W3CEvents;
						break;
                    case RuleType.SNMPTraps:
                        inheritSettings = computer.SNMPTrapsInheritSettings;
                        profileType = ProfileType.SNMPTrapsEvents;
                        break;
				}

				// A computer that was not found makes this throw, and the catch returns an empty
				// list.
				List<Guid> profiles = computer.Profiles;
				// If we must inherit:
				if (inheritSettings) {
					LANDETROLog.LogInfo("Inherit profiles for computer {0} type {1}", computer.Name, type);
					ComputersManager group = new ComputersManager();
					ComputerGroupInfo parentGroup = group.GetGroup(computer.GroupId);
					if (parentGroup != null) {
						// With inheritance the group's profiles replace the computer's; if the
						// group is missing the computer's own list is used.
						profiles = parentGroup.Profiles;
					} else {
						LANDETROLog.LogWarning("Parent group not found.");
					}
				}

				LANDETROLog.LogInfo("For each profile (#profiles: {0}) ...", profiles.Count);

				// order profiles by folder priority, then by profile priority:
				profiles.Sort(CompareProfiles);

				LANDETROLog.LogInfo("Profiles sorted.");

				foreach (Guid profileId in profiles) {
					LANDETROLog.LogInfo("Get rules by type for profile: {0}", profileId);
					Profile profile = profileManager.GetProfileById(profileId);
					// Profiles of another type are skipped; a profile id that cannot be resolved
					// throws and the whole result becomes empty.
					if (profileType == profile.Type) {
						List<RuleInfo> returnedList = GetRulesForProfileByType(profileId);
						List<RuleInfo> enabledRules = new List<RuleInfo>();
						foreach (RuleInfo ruleInfo in returnedList) {
							// Each profile's rules arrive already sorted, and only enabled ones
							// are appended, so the result is the sorted blocks joined in profile
							// order.
							if (ruleInfo.Enabled)
								enabledRules.Add(ruleInfo);
						}
						rules.AddRange(enabledRules);
						LANDETROLog.LogInfo("Rule list obtained for profile: {0}", profileId);
					} else {
						LANDETROLog.LogInfo("Profile {0} ignored because of type.", profileId);
					}
				}
				LANDETROLog.LogInfo("{0} rules returned for computer {1}", rules.Count, computer.Name);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
				rules = new List<RuleInfo>();
			}
			return rules;
		}

		/// <summary>
		/// Folder priorities 2 and 5 give -3, putting the first profile earlier; only equal folder
		/// priorities fall back to comparing the profiles' own priorities. Any lookup failure
		/// returns 0, treating the pair as equal.
		/// </summary>
		private static int CompareProfiles(Guid profile1Id, Guid profile2Id) {
			int result = 0;
			try {
				ProfilesManager profileManager = new ProfilesManager();
				Profile profile1 = profileManager.GetProfileById(profile1Id);
				Profile profile2 = profileManager.GetProfileById(profile2Id);
				ProfileFolder folder1 = profileManager.GetFolderById(profile1.FolderId);
				ProfileFolder folder2 = profileManager.GetFolderById(profile2.FolderId);
				result = folder1.Priority - folder2.Priority;
				if (result == 0) {
					result = profile1.Priority - profile2.Priority;
				}
			} catch (Exception ex) {
				result = 0;
				LANDETROLog.LogException(ex);
			}
			return result;
		}

		/// <summary>
		/// Gets the log rules for SQL server.
		/// </summary>
		/// <param name="sqlServerName"></param>
		/// <returns></returns>
		public List<RuleInfo> GetRulesForSqlServer(string sqlServerName) {
			List<RuleInfo> rules = new List<RuleInfo>();
			try {
				// Settings are loaded fresh on each call; an unknown server name returns an empty
				// list.
				SQLServerAuditSettings serversSettings = SQLServerAuditSettingsMgr.LoadSettings();
				LANDETROLog.LogInfo("Getting sql server by name, {0}", sqlServerName);
				SQLServerInfo sqlServer = serversSettings.LookupServerByName(sqlServerName);
				if (sqlServer == null) {
					return rules;
				}
				
				// Get the profiles:
				bool inheritSettings = sqlServer.InheritProcessing;
				// Unlike the computer path, profiles here are not filtered by profile type.
				List<Guid> profiles = sqlServer.ProfilesList;

				// If we must inherit:
				if (inheritSettings) {
					LANDETROLog.LogInfo("Inherit profiles for sql server {0}", sqlServer.Name);
					// The parent group is found by server name; if it is missing the server's own
					// profiles are used.
					SQLGroupInfo parentGroup = serversSettings.LookupGroupByServerName(sqlServerName);
					if (parentGroup != null) {
						profiles = parentGroup.ProfilesList;
					} else {
						LANDETROLog.LogWarning("Parent group not found.");
					}
				}

				LANDETROLog.LogInfo("For each profile (#profiles: {0}) ...", profiles.Count);
				foreach (Guid profileId in profiles) {
					LANDETROLog.LogInfo("Get rules by type for profile: {0}", profileId);
					List<RuleInfo> returnedList = GetRulesForProfileByType(profileId);
					List<RuleInfo> enabledRules = new List<RuleInfo>();
					foreach (RuleInfo ruleInfo in returnedList) {
						if (ruleInfo.Enabled)
							enabledRules.Add(ruleInfo);
					}
					rules.AddRange(enabledRules);
					LANDETROLog.LogInfo("Rule list obtained for profile: {0}", profileId);
				}
				LANDETROLog.LogInfo("{0} rules returned for computer {1}", rules.Count, sqlServerName);
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
				rules = new List<RuleInfo>();
			}
			LANDETROLog.LogInfo("Get rules for computer exiting.");
			return rules;
		}

		/// <summary>
		/// A comparer exception is logged and the list is left in whatever order the failed sort
		/// produced.
		/// </summary>
		private void SortRuleInfos(ref List<RuleInfo> ruleInfos) {
			try {
				RuleInfoComparer comparer = new RuleInfoComparer();
				ruleInfos.Sort(comparer);
			} catch (Exception ex) { 
				LANDETROLog.LogException(ex);
			}
		}

		public void MoveRule(Guid ruleId, Guid destinationRuleSetId) {
			try {
				DObj ruleClass = O_RuleSets._DObj.LookupObjectById(ruleId);
				DObj destinationRuleSetClass = O_RuleSets._DObj.LookupObjectById(destinationRuleSetId);
				// The node is added to the destination first, so a name clash throws before
				// anything changes; the delete must go through the old Parent before Parent is
				// reassigned to the destination.
				destinationRuleSetClass.Objs.Add(ruleClass.Name, ruleClass);
				ruleClass.Parent.DeleteObjectById(ruleId);
				ruleClass.Parent = destinationRuleSetClass;
			} catch (Exception ex) {
				LANDETROLog.LogException(ex);
			}
		}
	}
}
