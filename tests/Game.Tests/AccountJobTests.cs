using System.IO;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// The jobs of the account and the line (census core.md 2.8 and 3, modules.md J33, J36, J37), each
/// from the start against its sample reply script in stubs/GameServer/sample.
[Collection(LoginJobTests.Proxy)]
public class AccountJobTests
{
    [Fact]
    public void ServerMovesThePlayerToTheSecondLineWhereHeLogsIn() => Run(nameof(Line), "line");

    public static void Line()
    {
        LoginJobTests.BootToLobby();
        LoginModel model = Singleton<LoginModel>.Instance;
        // 1009 names line 2 and asks for the 1021 after the new log-in, which clears the flag
        LoginJobTests.Until(() => model.lineId == "2");
        LoginJobTests.Until(() => model.changeLineFlag == 0 && World.socket.IsConnected());
        Assert.Equal("2", PlayerPrefs.GetString(Application.dataPath + ":ServerId"));
        Host.Command("click LoginView(Clone)/btnSetting");
        LoginJobTests.Shows("Server/btnDefaultServer/Label  [UILabel Local 2]");
    }

    /// The session in a fresh game against the sample reply script of that name.
    private static void Run(string session, string sample)
    {
        LoginJobTests.Run(typeof(AccountJobTests), session, File.ReadAllText(Path.Combine(LoginJobTests.SampleDir(), "stubs/GameServer/sample", sample + ".txt")));
    }
}
