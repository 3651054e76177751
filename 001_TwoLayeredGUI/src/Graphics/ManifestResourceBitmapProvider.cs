using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TwoLayeredGUI.Graphics {
  /// <summary>
  /// Provides instances of <see cref="IBitmapProvider"/> which loads a bitmap from a manifest resource automatically when it is requested.
  /// </summary>
  [Serializable]
  public class ManifestResourceBitmapProvider : IBitmapProvider, ICloneable {

    private readonly Assembly    assembly;
    private readonly string      name;

    /// <summary>
    /// This constructor resolves names against this library's own assembly; the default validation
    /// error icon is built this way.
    /// </summary>
    internal ManifestResourceBitmapProvider(string name) : this(typeof(ManifestResourceBitmapProvider).Assembly, name) {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="ManifestResourceBitmapProvider"/> class.
    /// </summary>
    /// <param name="assembly">the assembly that contains the manifest resources.</param>
    /// <param name="name">the name of the manifest resources.</param>
    /// <exception cref="ArgumentNullException"><paramref name="assembly"/> or <paramref name="name"/> is <see langword="null"/>.</exception>
    public ManifestResourceBitmapProvider(Assembly assembly, string name) {
      if (assembly == null) throw new ArgumentNullException("assembly");
      if (name == null) throw new ArgumentNullException("name");

      this.assembly = assembly;
      this.name     = name;
    }

    public Stream GetPngStream() {
      // Each call opens a new stream, which the caller must dispose. GetManifestResourceStream
      // returns null when no resource has exactly this name.
      return this.assembly.GetManifestResourceStream(this.name);
    }

    public object Clone() {
      // Both fields are readonly references, so the clone points at the same assembly and name.
      return new ManifestResourceBitmapProvider(assembly, name);
    }
  }
}
