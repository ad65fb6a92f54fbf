using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Class to write and read generic objects as text to the users file system.
/// </summary>
/// <typeparam name="T"></typeparam>
public class FileIO<T>
{
    /// <summary>
    /// The filename gets passed during construction
    /// </summary>
    private string _filename;

    /// <summary>
    /// Save the filename for later use
    /// </summary>
    public FileIO(string filename)
    {
        _filename = filename;
    }

    /// <summary>
    /// Serialize an object and write it to the filesystem.
    /// </summary>
    public void SaveFile(T data)
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream file = File.Create(string.Format("{0}/{1}", Application.persistentDataPath, _filename));
        binaryFormatter.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Read the file from the filesystem and deserialie the object from there.
    /// </summary>
    public T LoadFile()
    {
        if (File.Exists(string.Format("{0}/{1}", Application.persistentDataPath, _filename)))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream file = File.Open(string.Format("{0}/{1}", Application.persistentDataPath, _filename), FileMode.Open);
            try
            {
                T data = (T)binaryFormatter.Deserialize(file);
                file.Close();
                return data;
            }
            catch
            {
                Debug.Log("File " + _filename + " cannot be deserialized.");
                file.Close();
            }
        }
        return default(T);
    }

    /// <summary>
    /// Wether the file exists or not in the persistent data path.
    /// </summary>
    public bool FileExists()
    {
        return File.Exists(string.Format("{0}/{1}", Application.persistentDataPath, _filename));
    }

    public void DeleteFile()
    {
        if (File.Exists(string.Format("{0}/{1}", Application.persistentDataPath, _filename)))
        {
            File.Delete(string.Format("{0}/{1}", Application.persistentDataPath, _filename));
        }
    }

    public void OverwriteWith(TextAsset text)
    {
        FileStream file = File.Create(string.Format("{0}/{1}", Application.persistentDataPath, _filename));
        file.Write(text.bytes, 0, text.bytes.Length);
        file.Close();
    }
}
