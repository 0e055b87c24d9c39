using System;
using System.Linq;
using System.Windows.Forms;
using Act.UI;
using VelviBex;

// The example host: does the CRM's part (loads the plug-in) and the telephony program's part
// (puts each line of standard input into label2 and clicks Pick_OK), then prints what came back.
static class Program
{
    static void Main()
    {
        var app = new ActApplication();
        app.ActFramework.LogOn("example", "");

        var plugins = typeof(SolroviaPlugClass).Assembly.GetTypes()
            .Where(t => typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => (IPlugin)Activator.CreateInstance(t)).ToList();
        foreach (var plugin in plugins)
            plugin.OnLoad(app);

        var form = Application.OpenForms["Springboard"];
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            form.Controls.Find("label2", true)[0].Text = line;
            ((Button)form.Controls.Find("Pick_OK", true)[0]).PerformClick();
            Console.WriteLine("> " + line);
            Console.WriteLine("label2: " + form.Controls.Find("label2", true)[0].Text);
            Console.WriteLine("MsgBox: " + form.Controls.Find("MsgBox", true)[0].Text);
            Console.WriteLine("Outcome: " + ((ActSyncForm)form).Outcome);
            app.Print(Console.Out);
            Console.WriteLine();
        }

        foreach (var plugin in plugins)
            plugin.OnUnloading();
    }
}
