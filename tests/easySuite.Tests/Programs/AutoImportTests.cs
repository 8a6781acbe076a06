using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.AutoImportController;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.EmbroideryDesignView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using Xunit;
using Designs = QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs;

namespace QuanoLix.easySuite.Tests.Programs
{
	/// <summary>
	/// The Auto Importer through AutoImportManager, as AutoImportForm joins it to the easyThreads module it makes:
	/// the files found in the watched folder are sorted by extension, and a design is imported into easyThreads (its
	/// thread colours matched to the default brand's threads, as a favourites list named after it) and into easyEmbFile
	/// (the design); the licence rule the form checks first: the trial is not the Pro edition.
	/// </summary>
	[Collection("Database")]
	public class AutoImportTests
	{
		private readonly DatabaseFixture fixture;

		public AutoImportTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void DesignFoundInTheFolderIsImportedIntoBothModules()
		{
			string folder = Path.Combine(fixture.Root, "watched");
			Directory.CreateDirectory(folder);
			string design = Path.Combine(folder, "Tulip.pes");
			// Ten stitches in PEC colour 5 (red, 237,23,31), then ten in colour 2 (blue, 10,85,163).
			File.WriteAllBytes(design, easyEmbFile.EmbFileJobTests.Pes("Tulip", 20));
			File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a design");

			easyThread module = new easyThread(new SuiteStatusBar(), new Form(), 12345678, new OpenFileDialog(), null, null, null, (ThreadedSplashForm)null);
			AutoImportManager manager = new AutoImportManager(module);
			Assert.True(manager.IsExtensionLegal("Tulip.pes"));
			Assert.False(manager.IsExtensionLegal("notes.txt"));

			// The form reads the colours with the embroidery design form and hands them over with its progress controls.
			EmbroideryDesignModel model = new EmbroideryDesignForm(module, module.embroideryDesignConverter).GetEmbroideryDesignFromFile(design);
			Assert.NotNull(model);
			manager.rgbArrayList = model.EmbroideryDesignThreads;
			Panel panelProgress = new Panel();
			manager.progressBar = new ProgressBar();
			manager.labelCurrentProcess = new Label();
			panelProgress.Controls.Add(manager.progressBar);
			panelProgress.Controls.Add(manager.labelCurrentProcess);
			Assert.True(manager.ImportFile_easythreads(design), manager.errorMessage);
			Assert.True(manager.ImportFile_easyDesigns(design), manager.errorMessage);

			Favorites favorites = new Favorites();
			DataRow list = favorites.Find(favorites.Load(), "Tulip");
			Assert.NotNull(list);
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			DataTable threads = favoriteThreads.LoadByFavorite(Convert.ToInt32(list[favorites.FIELD_FAVORITEID]));
			Assert.Equal(new[] { "1", "4" }, new[] { threads.Rows[0][favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString(), threads.Rows[1][favoriteThreads.FIELD_FAVORITETHREADTHREADID].ToString() });

			Designs designs = new Designs();
			DataRow[] found = designs.Load().Select(designs.FIELD_DESIGNFILELOCATION + " = '" + design + "'");
			Assert.NotEmpty(found);
			Assert.Equal("Tulip", found[0][designs.FIELD_DESIGNNAME].ToString());

			Assert.True(File.Exists(manager.CopyFile(design)));
			Assert.NotNull(manager.GetImage(manager.CopyFile(design)));
		}

		[Fact]
		public void TrialIsNotTheProEdition()
		{
			AutoImportManager manager = new AutoImportManager(null);
			Assert.True(manager.IsModuleActive(1));
			Assert.True(manager.IsModuleActive(2));
			Assert.False(manager.IsProEdition(1));
			Assert.False(manager.IsProEdition(2));
			Assert.Equal("easyThreads", manager.GetModuleName(1));
		}
	}
}
