/*
 * Keeps an in-memory tree of directory and file nodes, with a static root and a static current
 * directory that most operations read and change. An initializer builds the tree and leaves the
 * current directory at the root. The make, create, change, read and run methods then act only on
 * the direct children of the current directory, matching names exactly and case-sensitively. Path
 * strings are rebuilt by walking parent links from the current node up to the root and reversing
 * them. Running an executable node calls Manager.Instance according to its ExeType, and text
 * content is stored on the Node itself.
 */
using System;
using System.Collections.Generic;

public static class VirtualFileSystem
{
    /// <summary>
    /// Top of the tree, whose parent_node is null. FindDirectory, GetChildNodes and ReadDesktopFile
    /// start their walks here, and assigning a new root drops the whole previous tree from these
    /// statics.
    /// </summary>
    public static Node root;
    /// <summary>
    /// Working directory shared by every method that takes a bare name. It stays null until an
    /// initializer runs, so methods that read current_path.child_nodes need an initializer called
    /// first.
    /// </summary>
    public static Node current_path;

    /// <summary>
    /// Collects names from the current node up to the root, then joins them root-first with
    /// backslashes after a "C:" prefix. The root's own name is included, so after Initialize and
    /// ChangeDirectory("home") the result is "C:\root\home".
    /// </summary>
    public static string GetDrivePath()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        // The walk ends after the root because its parent_node is null.
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        // The walk collected the deepest name first, so the list is reversed to put the root
        // first.
        names.Reverse();
        string path = "C:";

        for (int i = 0; i < names.Count; i++)
        {
            path += "\\" + names[i];
        }

        return path;
    }

    /// <summary>
    /// Works like ListEntries but marks directories with a different fixed prefix. Files are listed
    /// by bare name, in child insertion order.
    /// </summary>
    public static List<string> ListEntriesAlt1(Node path)
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < path.child_nodes.Count; i++)
        {
            if (path.child_nodes[i].isDirectory)
            {
                entries.Add("DDKXyX6ZGBEJIiPKRZpYNFkHxcIZ7qeVq7kAdnE0leg=" + path.child_nodes[i].name);
            }
            else
            {
                entries.Add(path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// Same parent walk as GetDrivePath, but it starts from a fixed leading string and puts a fixed
    /// separator before each name.
    /// </summary>
    public static string GetPathAlt1()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        string path = "Zfxy3iuSGBxhRr9bw2Rsc8FWUh+O37kLXvQli7YFj8Y=";
        while(node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }

        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path += "EBidkbeY7/NZvm2dTPg1qXdBA7EIqmWFQ2eAN22MZVw=" + names[i];
        }

        return path;
    }

    /// <summary>
    /// Same parent walk, but the separator goes after each name, so a non-empty result always ends
    /// with it.
    /// </summary>
    public static string GetPathAlt2()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        string path = "RJf/VTZumfk+U2iDw/BmuYmnWrQqjUQOBcTldabvlys=";
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }

        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + names[i] + "1FDiy9pUMVJ7dgRSpihoZIfl3sF5qsy2U/FQcYgkUk8=";
        }
        return path;
    }

    /// <summary>
    /// Rebuilds the tree with the same sequence of calls as Initialize, using different names. The
    /// executables go into whatever directory is current when AddExe runs.
    /// </summary>
    public static void InitializeAlt1()
    {
        root = new Node("DuyB6LjLMHuG/KsXtjPlAWHQEvKtrnxI8IoUNWqdhUE=", true, null);
        current_path = root;

        MakeDirectory("");
        MakeDirectory("");
        ChangeDirectory("");
        MakeDirectory("");
        ChangeDirectory("AGnKJSh1mBB9FWsWEne1XKLCitkTisYg95pIxbEvnG4=");
        AddExe("go6s1UAGmd+f6xD+oalw72jCzVuka4d2oqotjSzTXk0=", ExeType.Terminal);
        AddExe("ePyUg8vfHJspqzooesh+TSpZXO9iQMoXBzYyldkLsss=", ExeType.MiniGame);
        AddExe("jcKFpRXtJIimMTL5MV772ivgY9N2b+s3Mnx7layGwR0=", ExeType.ErrorWindow);
        ChangeDirectory("");
        ChangeDirectory("");
    }

    /// <summary>
    /// Same walk as FindDirectory, but it splits the path on a different single character.
    /// </summary>
    public static Node FindDirectoryAlt1(string path)
    {
        string[] parts = path.Split('\uFF9D', StringSplitOptions.RemoveEmptyEntries);
        Node current = root;
        int i = 1;

        while (i < parts.Length)
        {
            current = current.child_nodes.Find((Node n) => n.name == parts[i]);
            if (current == null) return null;

            if (!current.isDirectory) return null;

            i++;
        }
        return current;
    }

    /// <summary>
    /// Same rule as MakeDirectory: it returns false when any child of the current directory already
    /// has the name.
    /// </summary>
    public static bool MakeDirectoryAlt1(string name)
    {
        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }
        Node directory = new Node(name, true, current_path);
        current_path.child_nodes.Add(directory);
        return true;
    }

    /// <summary>
    /// Same sequence as InitializeAlt1, with its own root and executable names.
    /// </summary>
    public static void InitializeAlt2()
    {
        root = new Node("KMD50CPm9sEYUIFAsvcaJBECnzOHBKef5qlFYqPrCVo=", true, null);
        current_path = root;

        MakeDirectory("");
        MakeDirectory("");
        ChangeDirectory("");
        MakeDirectory("");
        ChangeDirectory("");
        AddExe("ijzG7KM7wb0LWWtytdHabOGQ5YMIJMjqoxB9qRBHxKo=", ExeType.Terminal);
        AddExe("/vF6FA6KoKlMqTmapF9KVXh8w3rOz7hldNtIk74YrMQ=", ExeType.MiniGame);
        AddExe("lcB0xFfGXlfvPDZe6i1GRMUnMJODStwvOBWgMkEN6zQ=", ExeType.ErrorWindow);
        ChangeDirectory("");
        ChangeDirectory("");
    }

    /// <summary>
    /// Reads a text file from the current directory only. Leading slashes are removed and ".txt" is
    /// added when missing, so "/notes" looks up "notes.txt".
    /// </summary>
    public static string ReadTextFile(string name)
    {
        if (name.StartsWith("/"))
        {
            // TrimStart removes every leading slash, so "//a" becomes "a".
            name = name.TrimStart('/');
        }

        if (!name.EndsWith(".txt"))
        {
            name = name + ".txt";
        }

        Node file = current_path.child_nodes.Find((Node node) => node.name == name);

        // Failures come back as plain message strings rather than exceptions or null.
        if (file == null) return "File not found";

        // A name that matches an executable or a directory still needs FileType.Txt to be read.
        if (file.type_file != FileType.Txt)
            return "Not a Txt";

        return file.GetContent();
    }

    /// <summary>
    /// Runs an executable in the current directory. A leading "./" is stripped, but no ".exe" is
    /// added, so the name must include it, as in "./MiniGame.exe" becoming "MiniGame.exe".
    /// </summary>
    public static string RunExe(string name)
    {
        if (name.StartsWith("./"))
        {
            // Dots are trimmed first and slashes second, so the "./" prefix is removed in the
            // right order.
            name = name.TrimStart('.');
            name = name.TrimStart('/');
        }

        Node file = current_path.child_nodes.Find((Node node) => node.name == name);
        if (file == null) return "File not found";

        if(file.type_file != FileType.Exe)
        {
            return "Not a exe";
        }

        // A directory keeps FileType.None and is already rejected above, so only executable nodes
        // reach this point.
        ExeType exeType = file.type_exe;

        if (exeType == ExeType.MiniGame)
        {
            // MiniGame and ErrorWindow each hand off to a different Manager method and return an
            // empty string right away.
            Manager.Instance.startMini_Game();
            return "";
        }

        if (exeType == ExeType.ErrorWindow)
        {
            Manager.Instance.start_Simulation();
            return "";
        }

        // Terminal and None executables reach this line without any Manager call and give the same
        // empty result.
        return "";
    }

    /// <summary>
    /// Same sequence as InitializeAlt1, with its own root and executable names.
    /// </summary>
    public static void InitializeAlt3()
    {
        root = new Node("p0CW+AUeNKqObWmjKYuZra2nzI/Xo/y1fUFtYbJDbPI=", true, null);
        current_path = root;

        MakeDirectory("");
        MakeDirectory("");
        ChangeDirectory("");
        MakeDirectory("");
        ChangeDirectory("KcImq5GG/acf9e24zuZWQCIgYDJ+Mfrt1Ut790EDHSk=");
        AddExe("ErJFkd41dXmZaAtQKwOOKuLl+Vj62z33xznWRgsFZhw=", ExeType.Terminal);
        AddExe("2MSlG6DFYuyr5pkWJarB0bxQFVsKxS43dU7JpF4vbpQ=", ExeType.MiniGame);
        AddExe("Au94Z15yih2DDKwUQSfSHXcFibrwCxISlW2mUfu9jnw=", ExeType.ErrorWindow);
        ChangeDirectory("");
        ChangeDirectory("");
    }

    /// <summary>
    /// Same duplicate check and insert as MakeDirectory.
    /// </summary>
    public static bool MakeDirectoryAlt2(string name)
    {
        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node directory = new Node(name, true, current_path);
        current_path.child_nodes.Add(directory);
        return true;
    }

    /// <summary>
    /// Adds a directory under the current one without moving into it. It returns false if any
    /// child, directory or file, already has that exact name, and the check covers only the current
    /// directory.
    /// </summary>
    public static bool MakeDirectory(string name)
    {
        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node directory = new Node(name, true, current_path);
        current_path.child_nodes.Add(directory);
        return true;
    }

    /// <summary>
    /// Splits on '/', dropping empty segments, then walks down from the root starting at the second
    /// segment, so the first segment stands for the root and is never compared.
    /// "/root/home/desktop" returns the desktop node, and "/" or a one-segment path returns root.
    /// Any segment that is missing or names a file gives null.
    /// </summary>
    public static Node FindDirectory(string path)
    {
        string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        Node current = root;
        int i = 1;

        while (i < parts.Length)
        {
            // List.Find returns the first child whose name matches, or null when none does.
            current = current.child_nodes.Find((Node n) => n.name == parts[i]);
            if (current == null) return null;

            if (!current.isDirectory) return null;

            i++;
        }
        return current;
    }

    /// <summary>
    /// With back set and a parent present, the node argument is ignored. At the root with back set,
    /// it falls through and moves to node if that is non-null.
    /// </summary>
    public static bool MoveTo(Node node, bool back = false)
    {
        if (back)
        {
            if (current_path.parent_node != null)
            {
                current_path = current_path.parent_node;
                return true;
            }
        }

        if (node == null)
        {
            return false;
        }

        // The node is taken as given; unlike ChangeDirectory, there is no isDirectory test here.
        current_path = node;
        return true;
    }

    /// <summary>
    /// Same as CreateTextFile, with its own suffix string.
    /// </summary>
    public static bool CreateTextFileAlt1(string name, string content)
    {
        if (!name.EndsWith("4L8QxWe+qsPHa1d4dGLSN0hZ19r1QR+VEcBnIyOVEfw="))
        {
            name = name + "vxz1j39vbwa3WpNgMAgKKgPZNo+m3UafoHu0plaHoDE=";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Txt);
        file.SetContent(content);
        current_path.child_nodes.Add(file);

        return true;
    }

    /// <summary>
    /// Unlike RunExe, it returns the same fixed string for every executable type, including
    /// Terminal.
    /// </summary>
    public static string RunExeAlt1(string name)
    {
        if (name.StartsWith("h3qWSobRQDtMvb3mP16SZFaW4L0eigEexJmin9SMO9w="))
        {
            name = name.TrimStart('\uFFAA');
            name = name.TrimStart('F');
        }

        Node file = current_path.child_nodes.Find((Node node) => node.name == name);
        if (file == null) return "VgywA4kGL6b6Hd+Ozk9HkxSk32JymBIiNbqYVWEFLaw=";

        if (file.type_file != FileType.Exe)
        {
            return "Ir2O2KCZV+/kay4pMPHYisAETenP/4fTQEs3UcE4S5s=";
        }

        ExeType exeType = file.type_exe;

        if (exeType == ExeType.MiniGame)
        {
            Manager.Instance.startMini_Game();
        }
        else if (exeType == ExeType.ErrorWindow)
        {
            Manager.Instance.start_Simulation();
        }

        return "0LnDvT7x2LJb2O3SwRff0D9RDcT6/Xl3he0voGfAguE=";
    }

    /// <summary>
    /// Same as CreateTextFile, with its own suffix string.
    /// </summary>
    public static bool CreateTextFileAlt2(string name, string content)
    {
        if (!name.EndsWith("VclgX7/nZh7s/cA0vS1MxNjwKakyPSybTOaay60YvRY="))
        {
            name = name + "dhCpulH49F1f7luMa0kAX29/++vIDo4XncQS2EyacdQ=";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Txt);
        file.SetContent(content);
        current_path.child_nodes.Add(file);

        return true;
    }

    /// <summary>
    /// Joins names root-first with a '/' after each, so at the desktop it gives
    /// "root/home/desktop/". That form includes the root name, which FindDirectory skips, so
    /// FindDirectory(GetSlashPath()) returns the current directory.
    /// </summary>
    public static string GetSlashPath()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        string path = "";
        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + names[i] + "/";
        }
        return path;
    }

    /// <summary>
    /// Builds root/bin and root/home/desktop, the desktop holding "Console.exe", "MiniGame.exe" and
    /// "???.exe" once AddExe appends the extension. Each ChangeDirectory must follow the
    /// MakeDirectory it relies on, and the executables land in desktop only because it is current
    /// when AddExe runs.
    /// </summary>
    public static void Initialize()
    {
        root = new Node("root", true, null);
        current_path = root;

        MakeDirectory("home");
        MakeDirectory("bin");
        ChangeDirectory("home");
        MakeDirectory("desktop");
        ChangeDirectory("desktop");
        AddExe("Console", ExeType.Terminal);
        AddExe("MiniGame", ExeType.MiniGame);
        AddExe("???", ExeType.ErrorWindow);
        // Two ".." steps go from desktop to home and then to root, so later relative commands
        // start from the top.
        ChangeDirectory("..");
        ChangeDirectory("..");
    }

    /// <summary>
    /// Same as CreateTextFile, with its own suffix string.
    /// </summary>
    public static bool CreateTextFileAlt3(string name, string content)
    {
        if (!name.EndsWith("4Uy5jroEgF8nAdp/JipkDu0Q2JbIY44s0XYwpG1uP4U="))
        {
            name = name + "tcbKpCeH8eyZCC/R/oSxWLRExQ1IiSt9voy8RNPb8bg=";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Txt);
        file.SetContent(content);
        current_path.child_nodes.Add(file);

        return true;
    }

    /// <summary>
    /// Same as CreateTextFile, with its own suffix string.
    /// </summary>
    public static bool CreateTextFileAlt4(string name, string content)
    {
        if (!name.EndsWith("WrlXbUK32enQI5uuv2QItj0fSV6BVeHVVe8Eu8iwL7k="))
        {
            name = name + "YQXWTrK8wCJdpta6q/HgFqvwGWdW0tkE2IIYU7MdICA=";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Txt);
        file.SetContent(content);
        current_path.child_nodes.Add(file);

        return true;
    }

    /// <summary>
    /// Same listing as ListEntries, with a different directory prefix.
    /// </summary>
    public static List<string> ListEntriesAlt2(Node path)
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < path.child_nodes.Count; i++)
        {
            if (path.child_nodes[i].isDirectory)
            {
                entries.Add("PzUiFmgV/HrfBXWbwBavcvhGaiGG45hkAyFbLJQxmkE=" + path.child_nodes[i].name);
            }
            else
            {
                entries.Add(path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// Same parent walk, adding a fixed separator after each name.
    /// </summary>
    public static string GetPathAlt3()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        string path = "PK5zDpvfNHYIOLOJ8WjcW4HtwBHVsimDK3fpBL/KVyM=";
        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + names[i] + "tJdpefVW7AapS3BxGS1hiHMWBjaSPuWKhfDiI/Ywtz0=";
        }
        return path;
    }

    /// <summary>
    /// Same duplicate check and insert as MakeDirectory.
    /// </summary>
    public static bool MakeDirectoryAlt3(string name)
    {
        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node directory = new Node(name, true, current_path);
        current_path.child_nodes.Add(directory);
        return true;
    }

    /// <summary>
    /// Adds ".txt" only when missing, so "a" and "a.txt" name the same file. An existing child of
    /// that name, even a directory, makes it return false rather than overwrite. Content is set
    /// before the node is added to the current directory.
    /// </summary>
    public static bool CreateTextFile(string name, string content)
    {
        if (!name.EndsWith(".txt"))
        {
            name = name + ".txt";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Txt);
        file.SetContent(content);
        current_path.child_nodes.Add(file);

        return true;
    }

    /// <summary>
    /// Same walk as FindDirectory, but the path is split on '*'.
    /// </summary>
    public static Node FindDirectoryAlt2(string path)
    {
        string[] parts = path.Split('*', StringSplitOptions.RemoveEmptyEntries);
        Node current = root;
        int i = 1;

        while (i < parts.Length)
        {
            current = current.child_nodes.Find((Node n) => n.name == parts[i]);
            if (current == null) return null;

            if (!current.isDirectory) return null;

            i++;
        }
        return current;
    }

    /// <summary>
    /// Same flow as ChangeDirectory, with its own prefix and parent tokens.
    /// </summary>
    public static bool ChangeDirectoryAlt1(string name)
    {
        if (name.StartsWith("VG52kWB9HwDhUqM2XB/41Sj+hDjQ3Gc2J+lpKCIQQD0="))
        {
            name = name.TrimStart('[');
        }

        Node target = current_path.child_nodes.Find((Node node) => node.name == name);
        if (name == "26klmGGxwiS3jgiy9ZVV7CS3vAGOingHQGl3E/fe0BE=")
        {
            target = current_path.parent_node;
        }

        if (target == null) return false;

        if (!target.isDirectory) return false;

        current_path = target;
        return true;
    }

    /// <summary>
    /// Same walk as FindDirectory, but the path is split on 'U', so any uppercase U inside a name
    /// also splits it.
    /// </summary>
    public static Node FindDirectoryAlt3(string path)
    {
        string[] parts = path.Split('U', StringSplitOptions.RemoveEmptyEntries);
        Node current = root;
        int i = 1;

        while (i < parts.Length)
        {
            current = current.child_nodes.Find((Node n) => n.name == parts[i]);
            if (current == null) return null;

            if (!current.isDirectory) return null;

            i++;
        }
        return current;
    }

    /// <summary>
    /// Same flow as RunExeAlt1, with its own prefix characters and result strings.
    /// </summary>
    public static string RunExeAlt2(string name)
    {
        if (name.StartsWith("k9MjQdQButWn77Ef+ATwBKQ9HVjpKL36jc3ObdpE9O8="))
        {
            name = name.TrimStart('C');
            name = name.TrimStart('\uFFB8');
        }

        Node file = current_path.child_nodes.Find((Node node) => node.name == name);
        if (file == null) return "rp0XsuwzcGvKlyDbDQKOKnYahnHazuQLVPgN5LTFCFo=";

        if (file.type_file != FileType.Exe)
        {
            return "64rJdOBR/XkzXF0TmomQGMaJhyze4DbQZvudOHHYkWk=";
        }

        ExeType exeType = file.type_exe;

        if (exeType == ExeType.MiniGame)
        {
            Manager.Instance.startMini_Game();
        }
        else if (exeType == ExeType.ErrorWindow)
        {
            Manager.Instance.start_Simulation();
        }

        return "O3wkUj+jJYzLqWADPbanUL3IEFM3ahUotAcyTPti+sI=";
    }

    /// <summary>
    /// Same parent walk, adding a fixed separator after each name.
    /// </summary>
    public static string GetPathAlt4()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        string path = "YTZstzOad+8nkhSBHQUmqfw/lVRotgoXyZMyDhvIm9A=";
        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + names[i] + "6h2w8DtjRVYA/zNHJmLaqWfAFHBDpQ+rLFXun2dp014=";
        }
        return path;
    }

    /// <summary>
    /// Same listing as ListEntries, with a different directory prefix.
    /// </summary>
    public static List<string> ListEntriesAlt3(Node path)
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < path.child_nodes.Count; i++)
        {
            if (path.child_nodes[i].isDirectory)
            {
                entries.Add("Fncy5dkuOPLzRJFXJLoSX8gg6lFFbuGHLNm3xr5eXKM=" + path.child_nodes[i].name);
            }
            else
            {
                entries.Add(path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// Same parent walk, putting a fixed separator before each name.
    /// </summary>
    public static string GetPathAlt5()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        string path = "+Uqqx9u7KWdextByHL9lvnwUdQHdvmWyF01QF7eGzFg=";
        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + "EOVSrYvinIbaSqnklRInpxp48HjvWto75PevjWoRr9g=" + names[i];
        }
        return path;
    }

    /// <summary>
    /// Unlike FindDirectory, every segment is matched, starting from the children of root, so
    /// "home/desktop" works and "root/home" returns null. An empty path returns root's children.
    /// The returned list is the node's own child_nodes, so a caller that edits it changes the tree.
    /// </summary>
    public static List<Node> GetChildNodes(string path)
    {
        string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        Node current = root;
        int i = 0;

        while (i < parts.Length)
        {
            current = current.child_nodes.Find((Node n) => n.name == parts[i]);
            if (current == null) return null;

            if (!current.isDirectory) return null;

            i++;
        }
        return current.child_nodes;
    }

    /// <summary>
    /// Lists the current directory with the same backslash marker GetDrivePath uses as its
    /// separator. Right after Initialize it gives "\home" and "\bin", in creation order.
    /// </summary>
    public static List<string> ListCurrentDirectory()
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < current_path.child_nodes.Count; i++)
        {
            if (current_path.child_nodes[i].isDirectory)
            {
                entries.Add("\\" + current_path.child_nodes[i].name);
            }
            else
            {
                entries.Add(current_path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// Moves one level only: names are compared whole, so "home/desktop" matches nothing. Leading
    /// slashes are stripped first, so "/.." also goes up. At the root, ".." finds a null parent and
    /// returns false.
    /// </summary>
    public static bool ChangeDirectory(string name)
    {
        if (name.StartsWith("/"))
        {
            name = name.TrimStart('/');
        }

        Node target = current_path.child_nodes.Find((Node node) => node.name == name);
        // The ".." check runs after the lookup, so it overrides even a child literally named "..".
        if (name == "..")
        {
            target = current_path.parent_node;
        }

        if (target == null) return false;

        // A file that matches the name is refused, so current_path always points to a directory.
        if (!target.isDirectory) return false;

        current_path = target;
        return true;
    }

    /// <summary>
    /// Same flow as ChangeDirectory, with its own prefix and parent tokens.
    /// </summary>
    public static bool ChangeDirectoryAlt2(string name)
    {
        if (name.StartsWith("soF20zzGTcITGE1ehDJTFDz9WYQ79VAwHlj3Oq4t2b0="))
        {
            name = name.TrimStart('\uFFF6');
        }

        Node target = current_path.child_nodes.Find((Node node) => node.name == name);
        if (name == "TEMU3hnn8G8/enEqqLw3I/+74HeMKrwwRrTkzhMT5j8=")
        {
            target = current_path.parent_node;
        }

        if (target == null) return false;

        if (!target.isDirectory) return false;

        current_path = target;
        return true;
    }

    /// <summary>
    /// Same flow as ChangeDirectory, with its own prefix and parent tokens.
    /// </summary>
    public static bool ChangeDirectoryAlt3(string name)
    {
        if (name.StartsWith("va2EkXLf+8tKQ+GgMAPlO1stHNFOZ4GSHY3lGxDEfIc="))
        {
            name = name.TrimStart('\uFFE3');
        }

        Node target = current_path.child_nodes.Find((Node node) => node.name == name);
        if (name == "wYxT294NHPD8xEo1/ZQP8xE/RLdvWlUr8nTl+t+7hsc=")
        {
            target = current_path.parent_node;
        }

        if (target == null) return false;

        if (!target.isDirectory) return false;

        current_path = target;
        return true;
    }

    /// <summary>
    /// Same parent walk, adding a fixed separator after each name.
    /// </summary>
    public static string GetPathAlt6()
    {
        List<string> names = new List<string>();
        Node node = current_path;
        while (node != null)
        {
            names.Add(node.name);
            node = node.parent_node;
        }
        string path = "j9Ra/mNlKwC6Z4pBt2n9FmCRqMMgkXax3/QFc8kPeZQ=";
        names.Reverse();

        for (int i = 0; i < names.Count; i++)
        {
            path = path + names[i] + "M4+JWQeKELDbNdfWW0jNhuUNlp4OesH+Xakfb2C3N6o=";
        }
        return path;
    }

    /// <summary>
    /// Same sequence as InitializeAlt1, with its own root and executable names.
    /// </summary>
    public static void InitializeAlt4()
    {
        root = new Node("dmIGRpi00ZSxvpJ6oKRfKsLYHYTRkaPjw/6xxZSFNEY=", true, null);
        current_path = root;

        MakeDirectory("");
        MakeDirectory("");
        ChangeDirectory("");
        MakeDirectory("");
        ChangeDirectory("qG4KX7+TEcBlq2NWwE0boc24Wc+OnnlxoHV2wmeciAc=");
        AddExe("OcaUo/HYE+XEFrq21Ke6pTiw0WM6D+EK9Ji+SRxOWMg=", ExeType.Terminal);
        AddExe("Ilsc+rl3sPSkcwt348Oc+LvRirfLJc0q5YquWBrKyXY=", ExeType.MiniGame);
        AddExe("vvGUeIvA7MH/3L/HA2kmMfvFjUvEoP38jvEUL8hX2tk=", ExeType.ErrorWindow);
        ChangeDirectory("");
        ChangeDirectory("");
    }

    /// <summary>
    /// Used only by the initializers in this class. It adds ".exe" when missing and refuses
    /// duplicate names. The node's content stays the empty string the constructor sets.
    /// </summary>
    private static bool AddExe(string name, ExeType type_exe)
    {
        if (!name.EndsWith(".exe"))
        {
            name = name + ".exe";
        }

        if (current_path.child_nodes.Find((Node node) => node.name == name) != null)
        {
            return false;
        }

        Node file = new Node(name, false, current_path, FileType.Exe, type_exe);
        current_path.child_nodes.Add(file);
        return true;
    }

    /// <summary>
    /// Lists any node's children in insertion order, with a backslash before each directory name
    /// and files shown bare. For root after Initialize it gives "\home" and "\bin".
    /// </summary>
    public static List<string> ListEntries(Node path)
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < path.child_nodes.Count; i++)
        {
            if (path.child_nodes[i].isDirectory)
            {
                entries.Add("\\" + path.child_nodes[i].name);
            }
            else
            {
                entries.Add(path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// Ignores current_path and always walks root, then home, then desktop, so it reads the desktop
    /// from any working directory. It expects the layout that Initialize builds.
    /// </summary>
    public static string ReadDesktopFile(string name)
    {
        if (!name.EndsWith(".txt"))
        {
            name = name + ".txt";
        }

        string desktopPath = "/home/desktop";
        string[] parts = desktopPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
        Node directory = root;

        // Each segment is looked up as a child of the previous one, with no null test between
        // steps.
        for (int i = 0; i < parts.Length; i++)
        {
            directory = directory.child_nodes.Find((Node n) => n.name == parts[i]);
        }

        Node file = directory.child_nodes.Find((Node n) => n.name == name);

        if (file == null) return "File not found";

        if (file.type_file != FileType.Txt)
            return "Not a Txt";

        return file.GetContent();
    }

    /// <summary>
    /// Same listing as ListEntries, with a different directory prefix.
    /// </summary>
    public static List<string> ListEntriesAlt4(Node path)
    {
        List<string> entries = new List<string>();
        for (int i = 0; i < path.child_nodes.Count; i++)
        {
            if (path.child_nodes[i].isDirectory)
            {
                entries.Add("SePJmMoOdy5CUUA/SQ78Y3NHSfwWaFydvhJHuc/mrWo=" + path.child_nodes[i].name);
            }
            else
            {
                entries.Add(path.child_nodes[i].name);
            }
        }
        return entries;
    }

    /// <summary>
    /// One type serves both directories and files: isDirectory decides whether content can be set
    /// or read, and files also carry an empty child list.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Null only for the root; every path builder stops its walk there.
        /// </summary>
        public Node parent_node;
        public string name;
        private string content;
        public bool isDirectory;
        /// <summary>
        /// Stays None for directories. ReadTextFile and RunExe test it before acting on a file.
        /// </summary>
        public FileType type_file;
        /// <summary>
        /// Only read after type_file has been checked as Exe.
        /// </summary>
        public ExeType type_exe;
        /// <summary>
        /// Set inline so it is never null, even for files.
        /// </summary>
        public List<Node> child_nodes = new List<Node>();

        /// <summary>
        /// The constructor does not add the node to parent.child_nodes; the creating methods do
        /// that. SetContent("") gives files empty content, while for directories it does nothing
        /// and content stays null.
        /// </summary>
        public Node(string name, bool isDirectory, Node parent = null, FileType type_file = FileType.None, ExeType type_exe = ExeType.None)
        {
            this.name = name;
            this.isDirectory = isDirectory;
            this.type_file = type_file;
            parent_node = parent;
            this.type_exe = type_exe;
            SetContent("");
        }

        /// <summary>
        /// Does nothing on a directory and gives no error.
        /// </summary>
        public void SetContent(string content)
        {
            if (isDirectory)
            {
                return;
            }
            this.content = content;
        }

        /// <summary>
        /// A directory gets a fixed message instead of its null content.
        /// </summary>
        public string GetContent()
        {
            if (isDirectory)
            {
                return "this is not a file";
            }
            return content;
        }

        /// <summary>
        /// Same as GetContent, with a different directory message.
        /// </summary>
        public string GetContentAlt1()
        {
            if (isDirectory)
            {
                return "Uzyy2G1EydFPTC/Cn7eZ+hl3Mt5fMWGjFbB0dTAx+nU=";
            }
            return content;
        }

        /// <summary>
        /// Same as GetContent, with a different directory message.
        /// </summary>
        public string GetContentAlt2()
        {
            if (isDirectory)
            {
                return "cIOqxiioiXN++vRIckWqbtc9jbQ6tyLaDsO90FShHlE=";
            }
            return content;
        }
    }

    /// <summary>
    /// None marks directories. Txt and Exe are the two file kinds the read and run methods accept.
    /// </summary>
    public enum FileType
    {
        None = 0,
        Txt = 1,
        Exe = 2,
    }

    /// <summary>
    /// The run methods call Manager only for MiniGame and ErrorWindow; Terminal and None start
    /// nothing.
    /// </summary>
    public enum ExeType
    {
        None = 0,
        Terminal = 1,
        MiniGame = 2,
        ErrorWindow = 3,
    }
}
