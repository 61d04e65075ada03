/*
 * Opens the folders check tree of CommonUtils in a form, filled with a few folders, the first
 * ones checked. With a number of seconds as argument the form closes itself after that time.
 * With "popup" and a column of the events table first (e.g. "popup severity 6" or "popup "trap oid" 6")
 * it opens the restriction popup on that column instead and prints the restriction made.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommonUtils;

namespace CommonUtilsControls
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length > 1 && args[0] == "popup")
            {
                renrorel.FilteringConfig.FilterLine line = new renrorel.FilteringConfig.FilterLine { FieldName = args[1] };
                CommonUtils.Reporter.QueryRestrictionsPopup popup = new CommonUtils.Reporter.QueryRestrictionsPopup(null, line);
                args = args.Skip(2).ToArray();
                CloseAfter(popup, args);
                Console.WriteLine(popup.ShowDialog() + ": " + line.GetDisplayValue(true));
                return;
            }

            Form form = new Form { Text = "CommonUtils: folders check tree", Width = 360, Height = 300 };
            CheckFoldersTreeView tree = new CheckFoldersTreeView { Dock = DockStyle.Fill };
            form.Controls.Add(tree);

            Guid reports = Guid.NewGuid(), security = Guid.NewGuid(), logons = Guid.NewGuid(), policy = Guid.NewGuid();
            tree.AddTreeData(Guid.Empty, reports, "Reports", "All report folders");
            tree.AddTreeData(reports, security, "Security");
            tree.AddTreeData(security, logons, "Logons");
            tree.AddTreeData(security, policy, "Policy changes");
            tree.AddTreeData(reports, Guid.NewGuid(), "System health");
            tree.SelectedIds = new[] { logons };
            tree.ExpandAll();

            CloseAfter(form, args);

            Application.Run(form);
            Console.WriteLine("Checked: " + string.Join(", ", Array.ConvertAll(tree.SelectedIds, id => id == logons ? "Logons" : id.ToString())));
        }

        static void CloseAfter(Form form, string[] args)
        {
            if (args.Length > 0)
            {
                Timer timer = new Timer { Interval = int.Parse(args[0]) * 1000 };
                timer.Tick += (s, e) => form.Close();
                timer.Start();
            }
        }
    }
}
