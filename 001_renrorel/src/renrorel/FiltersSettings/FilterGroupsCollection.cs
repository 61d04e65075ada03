/*
 * Keeps FilterGroup objects in a plain ArrayList and finds them by linear scan: by id, by parent
 * id, or by name under a given parent, ignoring case.
 */
using System;
using System.Collections;

using EncryptionModule;

namespace renrorel.FiltersSettings
{
    public class FilterGroupsCollection
	{
        private ArrayList m_groups;

        public FilterGroupsCollection()
		{
			m_groups = new ArrayList();
		}
		
        public int Count
		{
			get{ return m_groups.Count; }
		}

		/// <summary>
		/// Returns a new list each call; it is empty, never null, when no group has that parent.
		/// </summary>
		public ArrayList GetByParrent( int idParrent )
		{
			ArrayList list = new ArrayList();

			foreach(FilterGroup group in m_groups)
			{
				if( idParrent == group.IdParent ) list.Add(group);
			}

			return list;
		}

		public FilterGroup GetById( int idGroup )
		{
			foreach(FilterGroup group in m_groups)
			{
				// Returns the first group whose id matches and null when none does, so a duplicate
				// id hides any later group.
				if( idGroup == group.Id ) return group;
			}
			return null;
		}

		public FilterGroup GetByNameAndParent( string groupName , int parentId)
		{
			foreach(FilterGroup group in m_groups)
			{
				// The true argument makes the comparison ignore case, so "Alerts" and "alerts"
				// under the same parent are the same group.
				if( ( String.Compare( group.Name , groupName , true  ) == 0 ) && ( group.IdParent == parentId ) ) return group;
			}
			return null;
		}

		/// <summary>
		/// Returns the live list, so groups are added and removed through this property.
		/// </summary>
		public ArrayList Groups
		{
			get{ return m_groups; }
		}
	}
}
