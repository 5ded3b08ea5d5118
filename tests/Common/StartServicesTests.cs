using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using Xunit;

namespace Workbench.Tests.Common
{
    public class StartServicesTests
    {
        /// <summary>
        /// SingletonApp and RibbonApp.Run name the application after the entry assembly, which xunit's test domain
        /// has not: run the body as a tiny program of its own, beside the test assembly, and return what it prints.
        /// </summary>
        static string RunAsProgram(string body)
        {
            string name = "Common" + body, dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, name + ".exe");
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
            TypeBuilder type = program.DefineDynamicModule(name, name + ".exe").DefineType("Program");
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Call, typeof(StartServicesTests).GetMethod(body));
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save(name + ".exe");
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    if (!process.WaitForExit(60000)) process.Kill();
                    return process.StandardOutput.ReadToEnd();
                }
            }
            finally
            {
                File.Delete(exe);
            }
        }

        /// <summary>A thread that stays alive holding the first instance, so the calling thread is a second one.</summary>
        static void StartFirstInstance()
        {
            var started = new ManualResetEvent(false);
            new Thread(() =>
            {
                SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Allow);
                started.Set();
                Thread.Sleep(Timeout.Infinite);
            }) { IsBackground = true }.Start();
            started.WaitOne();
        }

        public static void SecondInstance()
        {
            StartFirstInstance();
            string result = "";
            foreach (MultipleInstanceAction action in new[] { MultipleInstanceAction.Allow, MultipleInstanceAction.Shutdown, MultipleInstanceAction.ActivateFirstInstance })
                result += action + "=" + SingletonApp.CheckIfMultipleInstance(action) + " ";

            // DisplayError shows a message box: close it once it is up.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Application Already Started").ToArray())
                {
                    result += "(message) ";
                    f.Close();
                }
            };
            timer.Start();
            bool displayError = SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.DisplayError);
            result += "DisplayError=" + displayError;
            timer.Dispose();
            Console.Write(result);
        }

        [Fact]
        public void SecondInstanceIsRefusedUnlessAllowed()
        {
            Assert.Equal("Allow=True Shutdown=False ActivateFirstInstance=False (message) DisplayError=False", RunAsProgram("SecondInstance"));
        }

        public static void RunNotARibbonForm()
        {
            try
            {
                ELBETO.RibbonApp.RibbonApp.Run(typeof(Form), new object[0], new MultipleInstanceOptions(MultipleInstanceAction.Allow));
            }
            catch (Exception e)
            {
                Console.Write(e.GetType().Name);
            }
        }

        [Fact]
        public void RunRejectsAFormThatIsNotARibbonForm()
        {
            Assert.Equal("StartupFormTypeException", RunAsProgram("RunNotARibbonForm"));
        }

        [Fact]
        public void RecentDocumentsSaveLoadAndClick()
        {
            string path = Path.Combine(Path.GetTempPath(), "recent-" + Guid.NewGuid() + ".xml");
            try
            {
                var saved = new OpenRecentControl();
                foreach (string p in new[] { "a", "b", "a", "d" })
                    saved.AddRecentItem(new RecentDocument(p));                        // a reopened document moves to the top
                saved.RenameRecentItem(new RecentDocument("b"), new RecentDocument("c"));
                saved.RemoveRecentItem(new RecentDocument("a"));
                Assert.True(saved.Save(path));

                var loaded = new OpenRecentControl();
                Assert.True(loaded.Load(path));
                ListBox list = Ui.Find<ListBox>(loaded, l => true);
                Assert.Equal(new[] { "d", "c" }, list.Items.Cast<string>());

                string clicked = null;
                loaded.RecentItemClicked += (s, e) => clicked = e.RecentDocPath;
                list.SelectedIndex = 1;
                Assert.Equal("c", clicked);
                Assert.Equal(-1, list.SelectedIndex);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
