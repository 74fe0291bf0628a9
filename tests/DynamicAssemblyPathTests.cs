/*
 * Checks a resolver that loads assemblies from file paths registered with Set. Assembly.Load of a
 * registered name must return the registered file, and must fail with FileNotFoundException where
 * no usable path is registered or after Clear. Each test builds its own assembly under a distinct
 * name, because registrations are held in shared static state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;
using static DynamicAssemblyPath.DynamicAssemblyPath;

namespace Tests
{
    public class DynamicAssemblyPathTests
    {
        // Writes a small assembly that nothing else can resolve, in a folder of its own.
        private static string BuildAssembly(string Name)
        {
            PersistedAssemblyBuilder builder = new PersistedAssemblyBuilder(new AssemblyName(Name), typeof(object).Assembly);
            builder.DefineDynamicModule(Name).DefineType(Name + ".Marker", TypeAttributes.Public).CreateType();
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            builder.Save(Path.Combine(folder, Name + ".dll"));
            return Path.Combine(folder, Name + ".dll");
        }

        [Fact]
        public void ResolvesANameFromItsRegisteredPath()
        {
            string path = BuildAssembly("DapSinglePath");
            Set("DapSinglePath", path);
            Assert.Equal(path, Assembly.Load("DapSinglePath").Location);
        }

        [Fact]
        public void ResolvesThePathForThisProcessWidth_FirstRegistrationWins()
        {
            string path = BuildAssembly("DapByWidth");
            // The test expects the second path to be the one chosen here, and a later Set for the
            // same name to be ignored.
            Set("DapByWidth", "/missing/32bit/DapByWidth.dll", path);
            Set("DapByWidth", "/missing/later/DapByWidth.dll");
            Assert.Equal(path, Assembly.Load("DapByWidth").Location);
        }

        [Fact]
        public void ClearUnhooks_ALaterSetHooksAgain()
        {
            string path = BuildAssembly("DapCleared");
            Set("DapCleared", path);
            Clear();
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("DapCleared"));
            Set("DapCleared", path);
            Assert.Equal(path, Assembly.Load("DapCleared").Location);
        }

        [Fact]
        public void UnregisteredNameOrUnloadablePathResolvesToNull()
        {
            // The second path is the one chosen here and it does not exist, so the real file in
            // the first is not used and the load fails as for a name never registered.
            Set("DapBadPath", BuildAssembly("DapBadPath"), "/missing/64bit/DapBadPath.dll");
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("DapBadPath"));
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("DapNeverRegistered"));
        }
    }
}
