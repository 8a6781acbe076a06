using System;
using System.Data;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using Xunit;
namespace QuanoLix.easySuite.Tests.easyThreads
{
	[Collection("Database")]
	public class TmpProbe
	{
		DatabaseFixture fx; public TmpProbe(DatabaseFixture f) { fx = f; }
		[Fact]
		public void Probe()
		{
			string s = "";
			InventoryThreads it = new InventoryThreads();
			DataTable t = it.Load(777);
			it.Add(t, 777, 1, 2);
			s += "after1=" + t.Rows.Count + " ";
			it.Add(t, 777, 1, 3);
			s += "after2=" + t.Rows.Count + " ";
			foreach (DataRow r in t.Rows) s += r.RowState + ":" + r["ITID"] + ":" + r["INVENTORYTHREADTHREADID"] + " ";
			it.Save(t);
			s += " saved=" + new InventoryThreads().Load(777).Rows.Count;
			foreach (string f in System.IO.Directory.GetFiles(fx.UserDirectory, "*.log", System.IO.SearchOption.AllDirectories)) s += "\nLOG " + f + ": " + System.IO.File.ReadAllText(f); Assert.True(false, s.Length > 3000 ? s.Substring(0, 3000) : s);
		}
	}
}
