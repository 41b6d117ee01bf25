/*
 * Connects to a PLC through AcpClient and shows six program variables in text boxes. The values
 * can be read one at a time or in one batch, and ValueWrite writes them back when a text box fires
 * it. A second set of six global variables is subscribed, and their updates arrive through a
 * callback. Every handler uses the client that button_Click creates, so connecting must come
 * first. The single reads, the batch read and the writes share the same value objects. SubCallBack
 * decodes into separate Sub* objects and records the subscription id that btnUnSub_Click later
 * cancels.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;

namespace WPF_ACP;

/// <summary>
/// MainWindow.xaml 的交互逻辑
/// </summary>
public partial class MainWindow : Window
{
    /// <summary>
    /// Assigned only in button_Click, so every other handler depends on a connect click having run
    /// first.
    /// </summary>
    private AcpClient _acpClient;
    /// <summary>
    /// Full paths used as names for both reading and writing. Var5 holds an array and Var6 a
    /// structure laid out as PLCStruct.
    /// </summary>
    private string ReadVar1 = "Application.PLC_PRG.Var1";
    private string ReadVar2 = "Application.PLC_PRG.Var2";
    private string ReadVar3 = "Application.PLC_PRG.Var3";
    private string ReadVar4 = "Application.PLC_PRG.Var4";
    private string ReadVar5 = "Application.PLC_PRG.Var5";
    private string ReadVar6 = "Application.PLC_PRG.Var6";

    /// <summary>
    /// Shared value holders. A read fills them in place and a write sends whatever they hold at
    /// that moment. The array is built with 5, and the handlers use its indexes 2 and 3.
    /// </summary>
    private BOOL bool1 = new BOOL();
    private INT INT1 = new INT();
    private REAL REAL1 = new REAL();
    private STRING STRING1 = new STRING();
    private ARRAY<INT> intARRAY1 = new ARRAY<INT>(5);
    private PLCStruct Struct1= new PLCStruct();
    /// <summary>
    /// Error text from the most recent single read or write; each call overwrites it.
    /// </summary>
    private string innerError;

    /// <summary>
    /// Passed to AddBatchSubVar and never changed in this class, so it is always 0 there.
    /// </summary>
    private int req = 0;

    /// <summary>
    /// Id taken from the latest subscription notice. If no notice has arrived yet, btnUnSub_Click
    /// passes 0.
    /// </summary>
    private long _Subid = 0;
    /// <summary>
    /// The callback is registered only on the first subscribe click. Later clicks add the variables
    /// again but do not register a second handler.
    /// </summary>
    private bool isReg = true;
    /// <summary>
    /// SubCallBack matches incoming names against these slots by index, so slot order decides which
    /// text box a value reaches.
    /// </summary>
    private string[] subscribedVarNames = new string[6];
    /// <summary>
    /// Holders for subscription data, kept apart from the read/write holders; only SubCallBack
    /// fills them.
    /// </summary>
    private BOOL Subbool = new BOOL();
    private INT Subint = new INT();
    private REAL SubReal = new REAL();
    private STRING Substring = new STRING();
    private ARRAY<BYTE> SubbyteArray = new ARRAY<BYTE>(10);
    private PLCStruct Substruct= new PLCStruct();

    public MainWindow()
    {
        InitializeComponent();
    }

    private void button_Click(object sender, RoutedEventArgs e)
    {
        // Each click builds a new client and replaces the previous one. The state is checked once,
        // right after construction, with no retry.
        _acpClient = new AcpClient("192.168.110.137.1.1", 600, ACPNativeMethods.ConnectionType.TCP, false);
        if (_acpClient.State==ConnState.SuccessfulConnection)
        {
            MessageBox.Show("连接成功");
        }
        else
        {
            MessageBox.Show("连接失败");
        }
    }

    private void btnread_Click(object sender, RoutedEventArgs e)
    {
        // Each call fills its holder in place. Only the last result code survives in readResult,
        // and only the last error text in innerError.
        ACPNativeMethods.AcpErrorCode readResult = _acpClient.ReadVar(ReadVar1, bool1, out innerError);
        readResult = _acpClient.ReadVar(ReadVar2, INT1, out innerError);
        readResult = _acpClient.ReadVar(ReadVar3, REAL1, out innerError);
        readResult = _acpClient.ReadVar(ReadVar4, STRING1, out innerError);
        readResult = _acpClient.ReadVar(ReadVar5, intARRAY1, out innerError);
        readResult = _acpClient.ReadVar(ReadVar6, Struct1, out innerError);

        Var1.Text = bool1.ToString();
        Var2.Text = INT1.ToString();
        Var3.Text = REAL1.ToString();
        // Assigned to Text directly, so STRING has an implicit conversion to string.
        Var4.Text = STRING1;
        Var5.Text = intARRAY1[2].ToString();
        Var6.Text = Struct1.child1.ToString();
        Var7.Text = Struct1.child2.ToString();
    }

    private void btnMultiRead_Click(object sender, RoutedEventArgs e)
    {
        // Each item pairs a variable name with an existing holder. AccessVars fills those same
        // holders in one request, so the single-read fields change too.
        List<VariableAccessItem> accessVarModels = new ();
        VariableAccessItem variable1 = new VariableAccessItem();
        VariableAccessItem variable2 = new VariableAccessItem();
        VariableAccessItem variable3 = new VariableAccessItem();
        VariableAccessItem variable4 = new VariableAccessItem();
        VariableAccessItem variable5 = new VariableAccessItem();
        VariableAccessItem variable6 = new VariableAccessItem();
        variable1.VarName = ReadVar1;
        variable1.VarInstance = bool1;
        variable2.VarName = ReadVar2;
        variable2.VarInstance = INT1;
        variable3.VarName = ReadVar3;
        variable3.VarInstance = REAL1;
        variable4.VarName = ReadVar4;
        variable4.VarInstance = STRING1;
        variable5.VarName = ReadVar5;
        variable5.VarInstance = intARRAY1;
        variable6.VarName = ReadVar6;
        variable6.VarInstance = Struct1;
        accessVarModels.Add(variable1);
        accessVarModels.Add(variable2);
        accessVarModels.Add(variable3);
        accessVarModels.Add(variable4);
        accessVarModels.Add(variable5);
        accessVarModels.Add(variable6);
        ACPNativeMethods.AcpErrorCode multiReadResult = _acpClient.AccessVars(accessVarModels);
        // Values are read back from VarInstance, which is why the array and structure need casts.
        // The batch view shows array index 3, while the single read shows index 2.
        MultiVar1.Text =  variable1.VarInstance.ToString();
        MultiVar2.Text =  variable2.VarInstance.ToString();
        MultiVar3.Text =  variable3.VarInstance.ToString();
        MultiVar4.Text =  variable4.VarInstance.ToString();
        MultiVar5.Text =  ((ARRAY<INT>)variable5.VarInstance)[3].Value.ToString();
        MultiVar6.Text =  ((PLCStruct)variable6.VarInstance).child1.Value.ToString();
        MultiVar7.Text =  ((PLCStruct)variable6.VarInstance).child2.Value.ToString();
    }




    private void btnSub_Click(object sender, RoutedEventArgs e)
    {
        if (isReg)
        {
            ACPNativeMethods.AcpErrorCode acpErrorCode = _acpClient.RegisterRouterEvent(SubCallBack);
            isReg = false;
        }
        // 变量名
        subscribedVarNames[0] = "Application.GVL.Var11";
        subscribedVarNames[1] = "Application.GVL.Var12";
        subscribedVarNames[2] = "Application.GVL.Var13";
        subscribedVarNames[3] = "Application.GVL.Var14";
        subscribedVarNames[4] = "Application.GVL.Var15";
        subscribedVarNames[5] = "Application.GVL.Var16";

        // The names are filled in before this call so they are ready when the callback compares
        // incoming notices.
        ACPNativeMethods.AcpErrorCode acpSubResult = _acpClient.AddBatchSubVar(subscribedVarNames, req, 15);
    }
    /// <summary>
    /// A notice whose name matches none of the six names in subscribedVarNames is ignored. The
    /// names are filled in by btnSub_Click.
    /// </summary>
    private void SubCallBack(  VariableSubscriptionResult result)
    {
        // Every notice overwrites the id, so unsubscribing uses the id of the most recent one.
        _Subid = result.SubId;
        foreach (var variable in result.Variables)
        {
            // Each name is tested on its own rather than with else-if. A name stored in two slots
            // would therefore update both boxes.
            if (variable.VarName==subscribedVarNames[0])
            {
                Subbool.Unmarshal(variable.VarBuffer);
                // The control is changed through the dispatcher instead of inside the callback.
                // InvokeAsync does not wait, so the lambda reads Subbool when it runs, which may
                // already be a later value.
                Application.Current?.Dispatcher.InvokeAsync(()=> SubVar1.Text=Subbool.ToString() );

            }
            if (variable.VarName == subscribedVarNames[1])
            {
                Subint.Unmarshal(variable.VarBuffer);
                Application.Current?.Dispatcher.InvokeAsync(()=> SubVar2.Text=Subint.ToString() );

            }
            if (variable.VarName == subscribedVarNames[2])
            {
                SubReal.Unmarshal(variable.VarBuffer);
                Application.Current?.Dispatcher.InvokeAsync(()=> SubVar3.Text=SubReal.ToString() );
            }
             if (variable.VarName == subscribedVarNames[3])
            {
                Substring.Unmarshal(variable.VarBuffer);
                Application.Current?.Dispatcher.InvokeAsync(()=> SubVar4.Text=Substring.ToString() );
            }
            if (variable.VarName == subscribedVarNames[4])
            {
                SubbyteArray.Unmarshal(variable.VarBuffer);
                // Only the element at index 3 of the byte array is shown.
                Application.Current?.Dispatcher.InvokeAsync(()=> SubVar5.Text=SubbyteArray[3].ToString() );
            }
            if (variable.VarName == subscribedVarNames[5])
            {
                Substruct.Unmarshal(variable.VarBuffer);
                Application.Current?.Dispatcher.InvokeAsync(() =>
                {
                    SubVar6.Text=Substruct.child1.ToString(); 
                    SubVar7.Text=Substruct.child2.ToString(); 
                });
            }
        }
    }

    private void btnUnSub_Click(object sender, RoutedEventArgs e)
    {
        // Cancels by the id recorded in SubCallBack, not by the variable names.
        ACPNativeMethods.AcpErrorCode acpUnSubResult  = _acpClient.DelBatchSubVar(_Subid);
    }

    private void ValueWrite(object sender, RoutedEventArgs e)
    {
        // One handler serves all seven text boxes; the sender's control name selects which
        // variable to write.
        TextBox textbox = (TextBox)sender;
        // 写值
        if (textbox.Name=="Var1")
        {
            bool parsebool;
            // A failed parse is not checked, so the default is written. For example, "abc" writes
            // false, and a failed number parse writes 0.
            bool.TryParse(Var1.Text, out parsebool);
            bool1.Value = parsebool;
            ACPNativeMethods.AcpErrorCode writeResult1 = _acpClient.WriteVar(ReadVar1, bool1, out innerError);
        }
        else if (textbox.Name=="Var2")
        {
            short parseInt;
            short.TryParse(Var2.Text, out parseInt);
            INT1.Value = parseInt;
            ACPNativeMethods.AcpErrorCode writeResult2 = _acpClient.WriteVar(ReadVar2, INT1, out innerError);
        }
        else if (textbox.Name=="Var3")
        {
            float parseFloat;
            float.TryParse(Var3.Text, out parseFloat);
            REAL1.Value = parseFloat;
            ACPNativeMethods.AcpErrorCode writeResult3 = _acpClient.WriteVar(ReadVar3, REAL1, out innerError);
        }
        else if (textbox.Name=="Var4")
        {
            // Null characters are removed from the text before it is sent.
            STRING1.Value = Var4.Text.Replace("\0","");
            ACPNativeMethods.AcpErrorCode writeResult4 = _acpClient.WriteVar(ReadVar4, STRING1, out innerError);
        }
        else if (textbox.Name=="Var5")
        {
            // The whole array is read first so that only element 2 changes. For example, typing 7
            // sets element 2 to 7 and writes back the other elements with their current PLC
            // values.
            ACPNativeMethods.AcpErrorCode readResult4 = _acpClient.ReadVar(ReadVar5, intARRAY1, out innerError);

            short parseInt;
            short.TryParse(Var5.Text, out parseInt);
            intARRAY1[2].Value =  parseInt;
            ACPNativeMethods.AcpErrorCode writeResult5 = _acpClient.WriteVar(ReadVar5, intARRAY1, out innerError);
        }
        else if (textbox.Name=="Var6")
        {
            // The structure is re-read before child1 is replaced, so the write-back keeps child2's
            // current value. Var7 follows the same pattern for child2.
            ACPNativeMethods.AcpErrorCode readResult6 = _acpClient.ReadVar(ReadVar6, Struct1, out innerError);

            uint parseInt;
            uint.TryParse(Var6.Text, out parseInt);
            Struct1.child1.Value =  parseInt;
            ACPNativeMethods.AcpErrorCode writeResult6 = _acpClient.WriteVar(ReadVar6, Struct1, out innerError);
        }
        else if (textbox.Name=="Var7")
        {
            ACPNativeMethods.AcpErrorCode readResult7 = _acpClient.ReadVar(ReadVar6, Struct1, out innerError);

            TimeSpan parsedTime;
            // For example, "00:00:05" becomes five seconds; a failed parse leaves TimeSpan.Zero,
            // which is then written.
            TimeSpan.TryParse(Var7.Text, out parsedTime);
            Struct1.child2.Value =  parsedTime;
            ACPNativeMethods.AcpErrorCode writeResult7 = _acpClient.WriteVar(ReadVar6, Struct1, out innerError);
        }

    }

    /// <summary>
    /// Local mirror of the Var6 structure. ValueWrite stores a uint in child1 and a TimeSpan in
    /// child2.
    /// </summary>
    private class PLCStruct : STRUCT
    {
        public DWORD child1 = new DWORD();
        public TIME child2 = new TIME();
    }
}
