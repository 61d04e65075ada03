/*
 * The checks' view of the computers and groups of the settings store (renrorel's ComputersManager).
 */
using System;
using System.Collections.Generic;
using renrorel.ComputersSettings;

namespace landetro.NSM
{
    public static class ComputersManagerWrapper
    {
        public static readonly Guid DEFAULT_COMPUTER_ID_NOT_FOUND = Guid.Empty;

        public static ComputerInfo GetComputerById(Guid id)
        {
            if (id == Guid.Empty)
                return null;
            return new ComputersManager().GetComputerById(id);
        }

        public static ComputerGroupInfo GetGroupById(Guid id)
        {
            return new ComputersManager().GetGroup(id);
        }

        public static ComputerGroupInfo GetGroup(ComputerInfo computer)
        {
            if (computer == null)
                return null;
            return GetGroupById(computer.GroupId);
        }

        /// <summary>
        /// The ids of the list that still name a computer, each once.
        /// </summary>
        public static List<Guid> GetVerifiedList(Guid[] ids)
        {
            var result = new List<Guid>();
            foreach (Guid id in ids)
            {
                if (!result.Contains(id) && GetComputerById(id) != null)
                    result.Add(id);
            }
            return result;
        }

        /// <summary>
        /// The computer of the list that is this machine, the one checks without target computers run on.
        /// </summary>
        public static Guid GetDefaultComputerId()
        {
            foreach (ComputerInfo computer in new ComputersManager().GetAllComputers())
            {
                if (Ex.IsCurrentHost(computer.Name))
                    return computer.Id;
            }
            return DEFAULT_COMPUTER_ID_NOT_FOUND;
        }
    }
}
