/*
 * Maps a file name's extension to the reader and writer of one embroidery format and ties them to
 * the caller's pattern. The extension is everything from the last dot on, and it is tested against
 * a fixed chain of comparisons. Only some branches bind methods from a format class; the rest bind
 * nothing. The returned model carries those method references and the pattern array, and running
 * them is left to the caller.
 */
using System;
using QuanoLix.easySuite.Controllers.Logger;
using easySuite.EmbroideryDesignView;
using QuanoLix.easySuite.Views.EmbroideryDesignView;

namespace QuanoLix.easySuite.Views.EmbroideryDesignView
{
    public class emb_readerwriter
    {
        #region CONSTANTS
        private const string MODULENAME = "easySuite.EmbroideryDesignView.emb_readerwriter";
        #endregion

        #region LOGGERS INITIALIZATION
        private ErrorLogger errorLogger = new ErrorLogger();
        #endregion

        /// <summary>
        /// Returns null for a null or empty name and for any extension not listed below, and logs
        /// both cases first. The format's read and write methods are handed back in the model and
        /// none of them runs during the lookup.
        /// </summary>
        public EmbReaderWriterModel[] embReaderWriter_getByFileName(EmbPatternModel[] embPattern, string fileName)
        {
            int cwlen = 0;
            string ext;
            EmbReaderWriterModel[] rw = null;

            // Null and empty names take the same path here and log the same message.
            if (string.IsNullOrEmpty(fileName))
            {
                errorLogger.LogError(MODULENAME, "embReaderWriter_getByFileName(string fileName)", "emb-reader-writer.c embReaderWriter_getByFileName(), fileName argument is null\n","");
                return null;
            }
            if (fileName.Length == 0) return null;

            // The extension keeps its dot and comes from the last dot only: "rose.design.pes"
            // gives ".pes". A name with no dot gives an empty extension, and a name ending in a
            // dot gives "."; both reach the unsupported-type branch.
            int dotIndex = fileName.LastIndexOf('.');
            ext = dotIndex < 0 ? string.Empty : fileName.Substring(dotIndex);
            cwlen = ext.Length;
            // The model is created before matching so each branch can fill it in; on the
            // unsupported-type branch it is dropped and null is returned.
            rw = new EmbReaderWriterModel[1];
            rw[0] = new EmbReaderWriterModel();
            if (rw == null)
            {
                errorLogger.LogError(MODULENAME, "embReaderWriter_getByFileName(string fileName)", "emb-reader-writer.c embReaderWriter_getByFileName(), cannot allocate memory for rw\n","");
                return null;
            }

            // CompareTo uses a culture-sensitive, case-sensitive comparison, so ".PES" does not
            // equal ".pes", and an upper-case extension lands in the final else. A listed
            // extension whose branch is an empty statement still leaves the chain normally and
            // gets a model back, with no reader or writer set by this method.
            if (0 == ext.ToString().CompareTo(".10c")) ;
            else if (0 == ext.ToString().CompareTo(".100")) ;
            else if (0 == ext.ToString().CompareTo(".art"))
            {
                // The reader is assigned before the writer.
                format_art art = new format_art();
                rw[0].reader = art.readArt;
                rw[0].writer = art.writeArt;
            }
            else if (0 == ext.ToString().CompareTo(".bmc")) ;
            else if (0 == ext.ToString().CompareTo(".bro")) ;
            else if (0 == ext.ToString().CompareTo(".cnd")) ;
            else if (0 == ext.ToString().CompareTo(".col")) ;
            else if (0 == ext.ToString().CompareTo(".csd")) ;
            else if (0 == ext.ToString().CompareTo(".csv")) ;
            else if (0 == ext.ToString().CompareTo(".dat")) ;
            else if (0 == ext.ToString().CompareTo(".dem")) ;
            else if (0 == ext.ToString().CompareTo(".dsb")) ;
            else if (0 == ext.ToString().CompareTo(".dst")) ;
            else if (0 == ext.ToString().CompareTo(".dsz")) ;
            else if (0 == ext.ToString().CompareTo(".dxf")) ;
            else if (0 == ext.ToString().CompareTo(".edr")) ;
            else if (0 == ext.ToString().CompareTo(".emd")) ;
            else if (0 == ext.ToString().CompareTo(".exp")) ;
            else if (0 == ext.ToString().CompareTo(".exy")) ;
            else if (0 == ext.ToString().CompareTo(".eys")) ;
            else if (0 == ext.ToString().CompareTo(".fxy")) ;
            else if (0 == ext.ToString().CompareTo(".gc")) ;
            else if (0 == ext.ToString().CompareTo(".gnc")) ;
            else if (0 == ext.ToString().CompareTo(".gt")) ;
            else if (0 == ext.ToString().CompareTo(".hus"))
            {
                // Only a reader is bound for .hus; the writer stays as the new model left it.
                format_hus hus = new format_hus();
                rw[0].reader = hus.readHus;
            }
            else if (0 == ext.ToString().CompareTo(".inb")) ;
            else if (0 == ext.ToString().CompareTo(".inf")) ;
            else if (0 == ext.ToString().CompareTo(".jef")) ;
            else if (0 == ext.ToString().CompareTo(".ksm")) ;
            else if (0 == ext.ToString().CompareTo(".max")) ;
            else if (0 == ext.ToString().CompareTo(".mit")) ;
            else if (0 == ext.ToString().CompareTo(".new")) ;
            else if (0 == ext.ToString().CompareTo(".ofm")) ;
            else if (0 == ext.ToString().CompareTo(".pcd")) ;
            else if (0 == ext.ToString().CompareTo(".pcm")) ;
            else if (0 == ext.ToString().CompareTo(".pcq")) ;
            else if (0 == ext.ToString().CompareTo(".pcs"))
            {
                // .pcs, .pec, .vip and .vp3 each get both a reader and a writer, taken from a new
                // instance of their format class made on this call.
                format_pcs pcs = new format_pcs();
                rw[0].reader = pcs.readPcs;
                rw[0].writer = pcs.writePcs;
            }
            else if (0 == ext.ToString().CompareTo(".pec"))
            {
                format_pec pec = new format_pec();
                rw[0].reader = pec.readPec;
                rw[0].writer = pec.writePec;
            }
            else if (0 == ext.ToString().CompareTo(".pel")) ;
            else if (0 == ext.ToString().CompareTo(".pem")) ;
            else if (0 == ext.ToString().CompareTo(".pes"))
            {
                // Like .hus, .pes binds a reader only.
                format_pes pes = new format_pes();
                rw[0].reader = pes.readPes;
            }
            else if (0 == ext.ToString().CompareTo(".phb")) ;
            else if (0 == ext.ToString().CompareTo(".phc")) ;
            else if (0 == ext.ToString().CompareTo(".plt")) ;
            else if (0 == ext.ToString().CompareTo(".rgb")) ;
            else if (0 == ext.ToString().CompareTo(".sew")) ;
            else if (0 == ext.ToString().CompareTo(".shv")) ;
            else if (0 == ext.ToString().CompareTo(".sst")) ;
            else if (0 == ext.ToString().CompareTo(".stx")) ;
            else if (0 == ext.ToString().CompareTo(".svg")) ;
            else if (0 == ext.ToString().CompareTo(".t09")) ;
            else if (0 == ext.ToString().CompareTo(".tap")) ;
            else if (0 == ext.ToString().CompareTo(".thr")) ;
            else if (0 == ext.ToString().CompareTo(".txt")) ;
            else if (0 == ext.ToString().CompareTo(".u00")) ;
            else if (0 == ext.ToString().CompareTo(".u01")) ;
            else if (0 == ext.ToString().CompareTo(".vip"))
            {
                format_vip vip = new format_vip();
                rw[0].reader = vip.readVip;
                rw[0].writer = vip.writeVip;
            }
            else if (0 == ext.ToString().CompareTo(".vp3"))
            {
                format_vp3 vp3 = new format_vp3();
                rw[0].reader = vp3.readVp3;
                rw[0].writer = vp3.writeVp3;
            }
            else if (0 == ext.ToString().CompareTo(".xxx")) ;
            else if (0 == ext.ToString().CompareTo(".zsk")) ;
            else
            {
                // The rejected extension is passed as the log's last argument, so the entry shows
                // what was not matched.
                errorLogger.LogError(MODULENAME, "embReaderWriter_getByFileName(string fileName)", "emb-reader-writer.c embReaderWriter_getByFileName(), unsupported file type: %s\n", ext.ToString());
                return null;
            }
            // The model stores the caller's array itself, not a copy, so both refer to the same
            // pattern objects.
            rw[0].embPattern = embPattern;

            return rw;
        }
    }
}
