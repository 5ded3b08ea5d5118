using System;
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
        static AppDomain s_domain;

        /// <summary>
        /// SingletonApp and RibbonApp.Run name the application after the entry assembly, which xunit's
        /// test domain has not: run the body in a domain whose entry assembly is a tiny program.
        /// </summary>
        static string InApplicationDomain(CrossAppDomainDelegate body)
        {
            if (s_domain == null)
            {
                string dir = Path.Combine(Path.GetTempPath(), "entry-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                var name = new AssemblyName("SecondInstance");
                AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, dir);
                TypeBuilder type = program.DefineDynamicModule("SecondInstance", "SecondInstance.exe").DefineType("Program");
                MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                main.GetILGenerator().Emit(OpCodes.Ret);
                type.CreateType();
                program.SetEntryPoint(main);
                program.Save("SecondInstance.exe");
                s_domain = AppDomain.CreateDomain("SecondInstance", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
                s_domain.ExecuteAssembly(Path.Combine(dir, "SecondInstance.exe"));
                Directory.Delete(dir, true);
            }
            s_domain.DoCallBack(body);
            return (string)s_domain.GetData("result");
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

        static void SecondInstance()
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
            AppDomain.CurrentDomain.SetData("result", result);
        }

        [Fact]
        public void SecondInstanceIsRefusedUnlessAllowed()
        {
            Assert.Equal("Allow=True Shutdown=False ActivateFirstInstance=False (message) DisplayError=False", InApplicationDomain(SecondInstance));
        }

        static void RunNotARibbonForm()
        {
            try
            {
                ELBETO.RibbonApp.RibbonApp.Run(typeof(Form), new object[0], new MultipleInstanceOptions(MultipleInstanceAction.Allow));
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("result", e.GetType().Name);
            }
        }

        [Fact]
        public void RunRejectsAFormThatIsNotARibbonForm()
        {
            Assert.Equal("StartupFormTypeException", InApplicationDomain(RunNotARibbonForm));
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
