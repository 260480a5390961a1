/*
 * Runs the toolbox manager from the command line. With no arguments it only shows a message and
 * exits. Otherwise it creates one Installer and reads the arguments left to right, passing each
 * switch to an installer operation; some switches also take the next one to three arguments as
 * operands. Unless an unknown switch ends the run, it then displays the tabs and calls CleanUITab.
 * If the gui flag is still set, it opens Form1 on the same installer, whose tab events re-attach
 * the form's ItemCheck handler.
 */
using System;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

namespace ToolboxManager
{
    public class Program
    {
        /// <summary>
        /// Assigned only just before the message loop starts; the event lambdas read it when an
        /// event is raised, not when they are subscribed.
        /// </summary>
        static Form1 form;
        static Installer installer;
        /// <summary>
        /// Reset by -nogui, which affects only later switches: a -tabs before -nogui still gets an
        /// OK-only box.
        /// </summary>
        static bool gui = true;


        /// <summary>
        /// Windows Forms dialogs and message loops need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            
            switch (args.Length)
            {
                case 0:
                    // After this message Main returns, so with no arguments no Installer or form
                    // is created.
                    MessageBox.Show("STARTING TOOLBOX GUI", "Toolbox", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    installer = new Installer();
                    try
                    {
                        for (int index = 0; index < args.Length; index++)
                        {
                            // Every argument is passed through CleanArgument before matching, so
                            // the case labels are compared against the cleaned text.
                            string argument = args[index].CleanArgument();

                            switch (argument)
                            {
                                case "-a":
                                case "-add":
                                    // Uses the next two arguments as operands and passes "*" as
                                    // the third value. For example, "-a x.vsix Tab" reads "x.vsix"
                                    // and "Tab", and the index moves past both. If an operand is
                                    // missing, indexing past the array throws and the catch below
                                    // shows the error.
                                    string vsixCompleteName = (args[index + 1].ExpandPath()).CleanArgument();
                                    installer.AddTabOrControl(vsixCompleteName, args[index + 2].CleanArgument(), "*"); 
                                   
                                    index+=2;
                                    break;
                                case "-ar":
                                case "-addRange":
                                    vsixCompleteName = (args[index + 1].ExpandPath()).CleanArgument();
                                    // Same as -add, but the third value comes from the command
                                    // line, so three arguments are consumed.
                                    installer.AddTabOrControl(vsixCompleteName, args[index + 2].CleanArgument(), args[index+3].CleanArgument());
                                    index += 3;
                                    break;
                                case "-aa":
                                case "-addArguments":
                                    installer.AddArgumentsToTabOrControl(args[index + 1].CleanArgument());
                                    index++;
                                    break;

                                case "-nogui":
                                    gui = false;
                                    break;
                                case "-t":
                                case "-tabs":
                                    MessageBoxButtons mbbut = MessageBoxButtons.OK;

                                    // With the GUI off, the tab list is shown with OK and Cancel
                                    // buttons.
                                    if (!gui)
                                        mbbut = MessageBoxButtons.OKCancel;
                                    installer.DisplayTabs(mbbut);
                                    break;
                                case "-d":
                                case "-delete":
                                    // The true and false arguments pair each switch with its
                                    // "nocase" variant.
                                    installer.DeleteTabOrControl(true);

                                    break;
                                case "-dn":
                                case "-deletenocase":
                                    installer.DeleteTabOrControl(false);

                                    break;
                                case "-s":
                                case "-swaptab":
                                    installer.SwapTabs(true);
                                    break;
                                case "-sn":
                                case "-swaptabonlast":
                                    installer.SwapTabsOnlyToLast(true);
                                    break;
                                case "-m":
                                case "-moveup":
                                    installer.MoveUp(true);
                                    break;
                                case "-mn":
                                case "-movedownonlast":
                                    installer.MoveDownOnlyLast(true);
                                    break;
                                case "-r":
                                case "-movedown":
                                    installer.MoveDown(true);
                                    break;
                                case "-rn":
                                case "-moveuponfirst":
                                    installer.MoveUpOnlyFirst(true);
                                    break;
                                case "-h":
                                case "-hide":
                                    installer.HideTabOn(true);
                                    break;
                                case "-hn":
                                case "-hidenocase":
                                    installer.HideTabOn(false);
                                    break;
                                case "-sh":
                                case "-showtab":
                                    installer.ShowTabOn(true);
                                    break;
                                case "-shn":
                                case "-showtabnocase":
                                    installer.ShowTabOn(false);
                                    break;
                                case "-n":
                                case "-newtab":
                                    installer.NewTab(true);
                                    break;
                                case "-nn":
                                case "-newtabnocase":
                                    installer.NewTab(false);
                                    break;
                                default:
                                    MessageBox.Show("\"" + argument + "\" "+ IDs.Unknown_command_  +"\n" + IDs.see_ReadMe_in_ToolboxManager,
                                                "Toolbox", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                    // Returning here also skips the final tab display and the
                                    // form, even if earlier switches have already run.
                                    return;
                                    
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception stops the remaining switches, but execution continues with
                        // the tab display and the GUI below.
                        MessageBox.Show(e.ExToString(), "Toolbox", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    if (gui)
                    {
                        // Each raised event adds another subscription of listBox1_ItemCheck on the
                        // current form's list box.
                        installer.ToolboxTabAdded += (sender, e) => { form.listBox1.ItemCheck += form.listBox1_ItemCheck; };
                        installer.ToolboxTabDeleted += (sender, e) => { form.listBox1.ItemCheck += form.listBox1_ItemCheck; };
                        installer.ToolboxTabSwaped += (sender, e) => { form.listBox1.ItemCheck += form.listBox1_ItemCheck; };

                    }
                    try
                    {
                        // Uses the boolean overload, not the MessageBoxButtons one used by -tabs.
                        // Errors from it and from CleanUITab are ignored, so the form still opens.
                        installer.DisplayTabs(!gui);
                        installer.CleanUITab();
                    }
                    catch { }

                    if (gui)
                    {
                        // The form gets the same installer, so it sees the changes made by the
                        // switches and the handlers attached above.
                        form = new Form1(installer);
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // Blocks until the form closes, which ends the program.
                        Application.Run(form);
                    }
                    break;
            }
        }


    }
}
