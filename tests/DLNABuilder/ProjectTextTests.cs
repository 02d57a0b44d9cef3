/*
 * Builds a small component tree on disk and checks the project text that ProjectIncludes,
 * ProjectReferences, LibraryReferences and LibraryPaths produce from it for the GCC and NMAKE
 * targets. Each test builds its own tree under a new random temporary folder, so the tests share
 * no state.
 */
using System.IO;
using DLNABuilder;
using Xunit;

namespace Tests.DLNABuilder
{
    // 003's helpers turn a component folder tree into the text of a native project file.
    public class ProjectTextTests
    {
        /// <summary>
        /// Lays out savePath/Components/Lib holding a.c, b.h, Sub/c.c and CVS/d.c, passes the root
        /// back through savePath and returns the Lib folder, which the expected text names as
        /// ./Lib.
        /// </summary>
        static DirectoryInfo MakeTree(out string savePath)
        {
            savePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string lib = Path.Combine(savePath, "Components", "Lib");
            Directory.CreateDirectory(Path.Combine(lib, "Sub"));
            Directory.CreateDirectory(Path.Combine(lib, "CVS"));
            File.WriteAllText(Path.Combine(lib, "a.c"), "");
            File.WriteAllText(Path.Combine(lib, "b.h"), "");
            File.WriteAllText(Path.Combine(lib, "Sub", "c.c"), "");
            File.WriteAllText(Path.Combine(lib, "CVS", "d.c"), "");
            return new DirectoryInfo(lib);
        }

        [Fact]
        public void GccProjectTextListsIncludesObjectsAndLibraries()
        {
            DirectoryInfo lib = MakeTree(out string save);
            var settings = new DLNASettings { SavePath = save, Target = TargetPlatform.GCC };

            var includes = new ProjectIncludes(settings);
            includes.AddIncludes(null);
            includes.AddIncludes(lib);
            includes.AddIncludes(lib);
            // Lib and Sub each appear once even though lib is added twice, and the CVS folder gets
            // no -I entry.
            Assert.Equal(" -I./ -I../  -I./Lib  -I./Lib/Sub ", includes.ToString());

            var references = new ProjectReferences(settings);
            references.AddReferences(lib);
            // Only the .c files outside CVS become objects: a.c and Sub/c.c give a.o and c.o,
            // while b.h gives nothing.
            Assert.Equal("a.o \\\nc.o \\\n", references.ToString());

            var libraries = new LibraryReferences(settings);
            libraries.AddLibraryReference("pthread");
            libraries.AddLibraryReference("PTHREAD");
            // Names that differ only in case count as one library, and the expected text keeps the
            // later spelling.
            Assert.Equal("-lPTHREAD ", libraries.ToString());

            var paths = new LibraryPaths(settings);
            paths.AddLibraryPath(lib);
            Assert.Equal("", paths.ToString());
        }

        [Fact]
        public void NmakeProjectTextQuotesPaths()
        {
            DirectoryInfo lib = MakeTree(out string save);
            var settings = new DLNASettings { SavePath = save, Target = TargetPlatform.NMAKE };

            var includes = new ProjectIncludes(settings);
            includes.AddIncludes(lib);
            // NMAKE puts each folder in quotes after /I, and no ./ or ../ entries come before
            // them.
            Assert.Equal(" /I \"./Lib\" /I \"./Lib/Sub\"", includes.ToString());

            var paths = new LibraryPaths(settings);
            paths.AddLibraryPath(lib);
            Assert.StartsWith("/libpath:\"", paths.ToString());
            Assert.Contains("Lib", paths.ToString());
        }
    }
}
