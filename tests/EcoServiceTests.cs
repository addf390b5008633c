/*
 * Checks the IEcoService contract end to end: Call hosts a small in-process service over
 * BasicHttpBinding on a loopback port and hands a client channel to each wire test. The other two
 * tests need no host: one reads the contract description for declared faults, the other checks the
 * XML names that DataContractSerializer writes for EcoServiceFault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Linq;
using WCFEcoContracts;
using Xunit;

public class EcoServiceTests
{
	// The caller's part: a small service that computes its answers from the arguments.
	class EcoService : IEcoService
	{
		public string GetNews(int modulo, int version) => $"news {modulo}.{version}";
		public string GetNewsPattern(int modulo, int version) => throw new NotSupportedException();
		public string GetNewVersionFormat(int modulo, int version) => throw new NotSupportedException();
		public string[] GetLastVersionInfo(int modulo, int versionMayor) => throw new NotSupportedException();
		/// <summary>
		/// GetLastNews(3, 7) gives 3 * 100 + 7 = 307, the value the first test expects.
		/// </summary>
		public int GetLastNews(int modulo, int version) => modulo * 100 + version;
		public string[] GetE2Cs(string c2eVal) => c2eVal.Split(',');
		/// <summary>
		/// Enum.Parse needs each value to be a member name of KeyQueryActivationsEnum, such as
		/// "HasActivations", or the call fails.
		/// </summary>
		public Dictionary<string, KeyQueryActivationsEnum> GetDatosPorActivar(Dictionary<string, string> datos) =>
			datos.ToDictionary(d => d.Key, d => (KeyQueryActivationsEnum)Enum.Parse(typeof(KeyQueryActivationsEnum), d.Value));
		public bool EnviaHkSerial(string idKey, string serialKey, string hkKeyId, string serialHK) => serialKey == serialHK;
		/// <summary>
		/// The sistema number is cast straight to FaultEcoIdEnum, so the test passes an enum value
		/// as an int and reads it back from the fault detail.
		/// </summary>
		public string SetOptionAjuste(string user, int sistema, string PPNum, string opcion) =>
			throw new FaultException<EcoServiceFault>(new EcoServiceFault { FaultId = (FaultEcoIdEnum)sistema, FaultDescription = user + ": " + opcion }, opcion);
		public string SetOptionEmpresa(string user, string dominio, string equipo, string ip) => throw new NotSupportedException();
		public string SetOptionUsuario(string user, string dominio, string equipo, string ip) => throw new NotSupportedException();
		public string SetOptionDirectorio(string user, string dominio, string equipo, string ip) => throw new NotSupportedException();
	}

	static void Call(Action<IEcoService> use)
	{
		// Port 0 lets the OS choose a free loopback port; the listener is stopped before the host
		// opens so that the host can bind the same port.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var address = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/EcoService";
		listener.Stop();
		var host = new ServiceHost(typeof(EcoService));
		host.AddServiceEndpoint(typeof(IEcoService), new BasicHttpBinding(), address);
		host.Open();
		var factory = new ChannelFactory<IEcoService>(new BasicHttpBinding(), address);
		// The finally block runs even when an assertion fails, so the channel is aborted and the
		// host closed after every test.
		try { use(factory.CreateChannel()); }
		finally { factory.Abort(); host.Close(); }
	}

	[Fact]
	public void ClientGetsServiceResultsAcrossTheWire() => Call(client =>
	{
		Assert.Equal("news 3.7", client.GetNews(3, 7));
		Assert.Equal(new[] { "a", "b" }, client.GetE2Cs("a,b"));
		Assert.Equal(307, client.GetLastNews(3, 7));
		Assert.True(client.EnviaHkSerial("k", "s1", "h", "s1"));
		var answer = client.GetDatosPorActivar(new Dictionary<string, string> { ["k1"] = "HasActivations", ["k2"] = "KeyNetNotSupported" });
		Assert.Equal(new Dictionary<string, KeyQueryActivationsEnum> { ["k1"] = KeyQueryActivationsEnum.HasActivations, ["k2"] = KeyQueryActivationsEnum.KeyNetNotSupported }, answer);
	});

	[Fact]
	public void TypedFaultReachesTheClient() => Call(client =>
	{
		var e = Assert.Throws<FaultException<EcoServiceFault>>(() => client.SetOptionAjuste("ana", (int)FaultEcoIdEnum.KeySoftwareInvalid, "1", "x"));
		// The typed detail only reaches the client because the operation declares EcoServiceFault,
		// which the next test checks for every operation.
		Assert.Equal(FaultEcoIdEnum.KeySoftwareInvalid, e.Detail.FaultId);
		Assert.Equal("ana: x", e.Detail.FaultDescription);
	});

	[Fact]
	public void EveryOperationDeclaresEcoServiceFault() =>
		Assert.All(ContractDescription.GetContract(typeof(IEcoService)).Operations,
			op => Assert.Contains(op.Faults, f => f.DetailType == typeof(EcoServiceFault)));

	[Fact]
	public void FaultKeepsItsWireNames()
	{
		var stream = new MemoryStream();
		// Only FaultId is set, so the test reads just that element.
		new DataContractSerializer(typeof(EcoServiceFault)).WriteObject(stream, new EcoServiceFault { FaultId = FaultEcoIdEnum.KeyNetException });
		stream.Position = 0;
		var root = XElement.Load(stream);
		XNamespace ns = "WCFEcoContracts";
		Assert.Equal(ns + "EcoServiceFault", root.Name);
		// The test expects the enum to be written as its member name, not as its number.
		Assert.Equal("KeyNetException", (string)root.Element(ns + "FaultId"));
	}
}
