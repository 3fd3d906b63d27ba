// Stand-in for Microsoft.SharePoint.Client, the SharePoint client library, and for a SharePoint
// site, neither of which can be had here. The site is a folder (a path or a file: URL); each list is
// a CSV file in it named after the list's title, its first line the column titles, its items
// numbered from 1 as their ID. A field's internal name is its title with spaces written as _x0020_.
// Load queues an object; ExecuteQuery reads the file, and fails when the site or the list is missing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext
    {
        private readonly List<ClientObject> queued = new List<ClientObject>();

        public ClientContext(string webFullUrl)
        {
            Uri uri;
            string folder = Uri.TryCreate(webFullUrl, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : webFullUrl;
            Web = new Web(folder);
        }

        public Web Web { get; private set; }

        public void Load<T>(T clientObject) where T : ClientObject
        {
            queued.Add(clientObject);
        }

        public void ExecuteQuery()
        {
            foreach (ClientObject clientObject in queued)
                clientObject.Retrieve();
            queued.Clear();
        }
    }

    /// <summary>What the server answers with when a request fails.</summary>
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message) { }
    }

    public abstract class ClientObject
    {
        internal abstract void Retrieve();
    }

    public class Web
    {
        internal Web(string folder)
        {
            Lists = new ListCollection(folder);
        }

        public ListCollection Lists { get; private set; }
    }

    public class ListCollection
    {
        private readonly string folder;

        internal ListCollection(string folder)
        {
            this.folder = folder;
        }

        public List GetByTitle(string title)
        {
            return new List(folder, title);
        }
    }

    public class List
    {
        private readonly string folder;
        private readonly string title;

        internal List(string folder, string title)
        {
            this.folder = folder;
            this.title = title;
            Fields = new FieldCollection(this);
        }

        public FieldCollection Fields { get; private set; }

        public ListItemCollection GetItems(CamlQuery query)
        {
            return new ListItemCollection(this);
        }

        /// <summary>The list's rows, the column titles first.</summary>
        internal List<string[]> ReadRows()
        {
            if (!Directory.Exists(folder))
                throw new ServerException(string.Format("The site '{0}' was not found.", folder));
            string path = Path.Combine(folder, title + ".csv");
            if (!File.Exists(path))
                throw new ServerException(string.Format("The list '{0}' was not found at the site '{1}'.", title, folder));
            return File.ReadAllLines(path).Where(line => line.Trim().Length > 0)
                .Select(line => Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").Select(value => value.Trim().Trim('"')).ToArray())
                .ToList();
        }
    }

    public class Field
    {
        internal Field(string title)
        {
            Title = title;
            InternalName = title.Replace(" ", "_x0020_");
        }

        public string Title { get; private set; }
        public string InternalName { get; private set; }
    }

    public abstract class ClientObjectCollection<T> : ClientObject, IEnumerable<T>
    {
        internal ClientObjectCollection(List list)
        {
            List = list;
        }

        internal List List { get; private set; }

        internal List<T> Items { get; set; }

        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class FieldCollection : ClientObjectCollection<Field>
    {
        internal FieldCollection(List list) : base(list) { }

        internal override void Retrieve()
        {
            Items = List.ReadRows()[0].Select(title => new Field(title)).ToList();
        }
    }

    public class CamlQuery
    {
        public static CamlQuery CreateAllItemsQuery()
        {
            return new CamlQuery();
        }
    }

    public class ListItem
    {
        private readonly Dictionary<string, object> values;

        internal ListItem(int id, Dictionary<string, object> values)
        {
            Id = id;
            this.values = values;
        }

        public int Id { get; private set; }

        /// <summary>The value of a field, by its internal name.</summary>
        public object this[string fieldName]
        {
            get { return values[fieldName]; }
        }
    }

    public class ListItemCollection : ClientObjectCollection<ListItem>
    {
        internal ListItemCollection(List list) : base(list) { }

        internal override void Retrieve()
        {
            List<string[]> rows = List.ReadRows();
            Items = new List<ListItem>();
            for (int index = 1; index < rows.Count; index++)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                for (int column = 0; column < rows[0].Length; column++)
                    values[new Field(rows[0][column]).InternalName] = column < rows[index].Length ? rows[index][column] : null;
                Items.Add(new ListItem(index, values));
            }
        }
    }
}
