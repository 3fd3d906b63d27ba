using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;

namespace SPNetworkTopology.SharePointOperation
{
    /// <summary>
    /// Reads a SharePoint list: its column titles and its items.
    /// </summary>
    class SPListOperation
    {
        /// <summary>
        /// Returns the titles of the list's columns.
        /// </summary>
        public List<string> GetColumns(string siteName, string listName)
        {
            ClientContext context = new ClientContext(siteName);
            List list = context.Web.Lists.GetByTitle(listName);
            context.Load(list.Fields);
            context.ExecuteQuery();
            return list.Fields.Select(field => field.Title).ToList();
        }

        /// <summary>
        /// Returns each item's values of the given columns, keyed by column title, under the item's ID.
        /// </summary>
        public Dictionary<int, Dictionary<string, string>> GetItems(string siteName, string listName, List<string> columns)
        {
            ClientContext context = new ClientContext(siteName);
            List list = context.Web.Lists.GetByTitle(listName);
            ListItemCollection items = list.GetItems(CamlQuery.CreateAllItemsQuery());
            context.Load(list.Fields);
            context.Load(items);
            context.ExecuteQuery();

            // Item values are read by the fields' internal names, which may differ from their titles.
            Dictionary<string, string> internalNames = list.Fields.ToDictionary(field => field.Title, field => field.InternalName);
            return items.ToDictionary(item => item.Id,
                                      item => columns.ToDictionary(column => column, column => Convert.ToString(item[internalNames[column]])));
        }
    }
}
