/*
 * Turns one line of terminal input into the list of text lines shown as its output, and changes
 * the VirtualFileSystem along the way. Each Execute method splits the input on whitespace and
 * picks a branch by the first token. The branch checks the argument count, then calls
 * VirtualFileSystem or SudoAccess and collects messages. ExecuteBasic uses readable command names
 * and messages; ExecuteStageOne and ExecuteStageTwo keep the same branch layout with other
 * literals. All three write into one static list, so a returned result stays valid only until the
 * next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OPS.Obfuscator.Attribute;

public static class TerminalCommands
{
    /// <summary>
    /// Shared output buffer returned by every Execute method. ExecuteBasic assigns a fresh list,
    /// while the two stage methods clear and refill whatever list the field holds. A list a caller
    /// received earlier can therefore be emptied by the next stage call, so copy it if it must last
    /// longer than that.
    /// </summary>
    [NotObfuscatedCauseAttribute("Because of your defined Field obfuscation settings.")]
    static List<string> responses = new List<string>();

    /// <summary>
    /// Single password check used by the sudo-style branch of all three Execute methods; it only
    /// delegates to SudoAccess.CheckPassword and keeps no state of its own.
    /// </summary>
    internal static bool IsSudoPassword(string password)
    {
        return SudoAccess.CheckPassword(password);
    }

    /// <summary>
    /// Mirrors ExecuteBasic branch for branch, with the same VirtualFileSystem calls,
    /// argument-count checks and early returns, but every command name and message is a different
    /// literal. It clears and reuses the shared list rather than allocating one.
    /// </summary>
    public static List<string> ExecuteStageOne(string input, GridManagement gm)
    {
        responses.Clear();
        // Split() with no separators splits on whitespace and keeps empty entries, so two spaces
        // in a row add an empty argument; "x  y" gives three tokens and fails the exact count
        // checks below.
        string[] args = input.Split();

        if (args.Length == 0)
        {
            responses.Add("RWyhBbIFRTX37e608pJEwYyDumJhzTrfKJS+CdZgI64=");
            return responses;
        }

        if (args[0] == "VdlutZZdDmq5q7F+lV3J76melt228lZ3McLdHkc7X5c=")
        {
            responses.Add("yj9fGSSOKi51UKi1HLxJysrOXzfJRfhig/aE1IDwIn4=");
            responses.Add("TBm0Vf6wyhtzaGhmSqBbdXgSU3nbJ86ERvyVLQpVroU=");
        }
        else if (args[0] == "LSppAgfzyxkDRMNh3ZIY45sOW22cqaIkSzAPAhqcER4=")
        {
            if (args.Length != 2)
            {
                responses.Add("Og5kvsatWewGT1wiGYZQe4TYTYmrl1wdgC7/pl67oAg=");
                return responses;
            }
            // A matching second token moves up through MoveTo(null, true); any other token is
            // looked up as a directory under the current path.
            if (args[1] == "ueM4IDZYboRGOXWXY22ms+Oykvv5QOiEh0W21+TJ/2c=")
            {
                VirtualFileSystem.MoveTo(null, true);
            }
            else
            {
                // The argument is appended directly to the current slash path, not used on its
                // own, so the lookup is relative to where the terminal currently is.
                VirtualFileSystem.Node directory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
                if (directory == null)
                {
                    responses.Add("M6Wn+Vr3rEKf1ydiMwvA3olbHmcKFSR5+rOZ8aKXoH0=");
                    return responses;
                }
                VirtualFileSystem.MoveTo(directory, false);
            }
        }
        else if (args[0].StartsWith("NqknJacCF9wBMmG7uQFfdGMebMlJF9KjsUY9mK2zjUo="))
        {
            // The whole first token, prefix included, goes to RunExe; any further tokens are
            // ignored.
            VirtualFileSystem.RunExe(args[0]);
        }
        else if (args[0] == "rlPsb14q04LAcYd4NaFkf86KQ0BP1r8f14R0YcR/Lk4=")
        {
            if (args.Length != 2)
            {
                responses.Add("pBcMZRXvFjhK6QnXkFltEOG+ySNwTPrXlMyX2bZxvkA=");
                return responses;
            }
            if (!VirtualFileSystem.MakeDirectory(args[1]))
            {
                responses.Add("QzjTHZT+ad5zCvVmzeePfhZjfwa2Ct5YHDTRSFg9gdg=");
            }
        }
        else if (args[0] == "K8iUV4VQfONU6q9lVpQKrD0ZwlLyt4o4WnsAXy0ghjY=")
        {
            if (args.Length < 3)
            {
                responses.Add("iB07BVI4+MbnnLHLWnkBiCokCz56L+ZzPlv8Ck8ctTQ=");
                return responses;
            }
            // Tokens from the third onward form the file content, rejoined with this literal as
            // separator rather than the single space ExecuteBasic uses.
            string content = string.Join("ZHncOVkFWgUg/GtVBr7e4Xp4NAgVSLxZN8jG9jvudso=", args.Skip(2));
            if (!VirtualFileSystem.CreateTextFile(args[1], content))
            {
                responses.Add("5n1n4ZzHLyXKBR19xJBsf30bj9forR4cvYICkD5jyjI=");
                return responses;
            }
            // Icons are rebuilt only after a file was actually created; the directory-making
            // branch above never calls RebuildIcons.
            gm.RebuildIcons();
        }
        else if (args[0] == "haBviVf8RLJIDj4QKj6VpltHeSBen+I5XksjGcWe52c=")
        {
            if (args.Length != 2)
            {
                responses.Add("O+v4IyDjJ4DW3Y7Zbg7yfu1bNfbpqdPmvTUqDNgr7ao=");
                return responses;
            }
            responses.Add(VirtualFileSystem.ReadTextFile(args[1]));
        }
        else if (args[0] == "J9fUPkZxhXcf+EmBEQnLUFilLGlo8H2RGBFm67kbp6s=")
        {
            if (args.Length == 1)
            {
                // With no argument the current directory is listed and returned at once, before
                // the exact count check that follows.
                responses.AddRange(VirtualFileSystem.ListCurrentDirectory());
                return responses;
            }
            if (args.Length != 2)
            {
                responses.Add("UJ6RLVc0FqVssJSrGYsxxTyygN9ndKxsono89o0DcDo=");
                return responses;
            }
            VirtualFileSystem.Node listedDirectory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
            if (listedDirectory == null)
            {
                responses.Add("7+SxlzmzOHvVvdfxX1LVtGrZszP/g0E2WkMmNAuavgQ=");
                return responses;
            }
            responses.AddRange(VirtualFileSystem.ListEntries(listedDirectory));
        }
        else if (args[0] == "/9OgwcCnXDbDDsZO75YdzhFg91ka35zc8iWK3PcgF2k=")
        {
            if (args.Length != 1)
            {
                responses.Add("P1mrRutwBJRVSRxZrV18DF1u5CwMFyAfNsPOmx1/P6I=");
                return responses;
            }
            responses.Add("9l0PlerX46FbYgPQw0Mvlah+f4k7610nOYwPJ6Jpd9U=");
        }
        else if (args[0] == "CnliT03mIYWKQ9CpFE9c8pQ4858AtmYLAOdcXse7//I=")
        {
            responses.Add("6y3GSeHfSMFc+f74GrQT6S8dk2l12NVTEldOZYrDvs8=");
        }
        else if (args[0] == "RN695ogSEbTwMkIGuG7wTNRzL6oolXwTWHI3ipHiN5g=")
        {
            if (args.Length != 2)
            {
                responses.Add("Oy+zPPYsYBwM3nhDlc6bo2YCkBeUFKauYaqOFtuHIw4=");
                return responses;
            }
            // A rejected password returns early, so the success line is added only when SudoAccess
            // accepts the second token; nothing else changes here.
            if (!IsSudoPassword(args[1]))
            {
                responses.Add("u2pI7AIS6LKs6AWBdVyRJy0EP0djlLzbpaQAttgJCsc=");
                return responses;
            }
            responses.Add("+6nLibu0VagSEp5KHDl9idaTI45RHwQniATbTJ1KQIQ=");
        }
        else
        {
            responses.Add("0hmOsvCRh8SrceJpGoKxLHOzHpgL+CEmrm1GXRIy2aI=");
        }

        return responses;
    }

    public static List<string> ExecuteBasic(string input, GridManagement gm)
    {
        // Unlike the stage methods, a new list is assigned, so this result is a separate object
        // from earlier results; it still becomes the shared field, so a later stage call will
        // clear it.
        responses = new List<string>();
        string[] args = input.Split();

        // Whitespace-only input would otherwise split into empty tokens and fall through to the
        // unknown-command branch; this check answers it with its own message first.
        if (string.IsNullOrWhiteSpace(input))
        {
            responses.Add("No command sent");
            return responses;
        }

        if (args[0] == "help")
        {
            responses.Add("Hi! Welcome to UnityOS Terminal.");
            // The command names are packed into one string with newline characters, so help yields
            // two entries in total, not one per command.
            responses.Add("Here there is a list of commands:\nls \ncat \nmkdir \nmkfile \ncd \nclear \nsudo \nshutdown");
        }
        else if (args[0] == "cd")
        {
            if (args.Length != 2)
            {
                responses.Add("The cd command require 2 args");
                return responses;
            }
            // ".." moves to the parent through MoveTo(null, true); any other name becomes a lookup
            // key of GetSlashPath() followed directly by the name, with no separator added here.
            if (args[1] == "..")
            {
                VirtualFileSystem.MoveTo(null, true);
            }
            else
            {
                VirtualFileSystem.Node directory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
                if (directory == null)
                {
                    responses.Add("The directory doesn't exist");
                    return responses;
                }
                VirtualFileSystem.MoveTo(directory, false);
            }
        }
        else if (args[0].StartsWith("./"))
        {
            // Any token starting with "./" is handed to RunExe whole, e.g. "./game" passes
            // "./game"; extra tokens are dropped.
            VirtualFileSystem.RunExe(args[0]);
        }
        else if (args[0] == "mkdir")
        {
            if (args.Length != 2)
            {
                responses.Add("The mkdir command require 1 args");
                return responses;
            }
            // A false result is reported as a name clash; success adds no response, so the
            // returned list is empty.
            if (!VirtualFileSystem.MakeDirectory(args[1]))
            {
                responses.Add("The dir or file already exist");
            }
        }
        else if (args[0] == "mkfile")
        {
            if (args.Length < 3)
            {
                responses.Add("The mkfile command require 2 args");
                return responses;
            }
            // Example: "mkfile a.txt hello world" gives four tokens, so the name is "a.txt" and
            // the content "hello world". A double space survives as an empty token, so "hello
            // world" keeps both spaces.
            string content = string.Join(" ", args.Skip(2));
            if (!VirtualFileSystem.CreateTextFile(args[1], content))
            {
                responses.Add("The dir or file already exist");
                return responses;
            }
            // Rebuilt only on success, once the file exists, so the grid icons include the new
            // file; mkdir does not trigger this.
            gm.RebuildIcons();
        }
        else if (args[0] == "cat")
        {
            if (args.Length != 2)
            {
                responses.Add("The cat command require 1 args");
                return responses;
            }
            // Whatever ReadTextFile returns is added as one entry; this method produces no
            // missing-file message of its own.
            responses.Add(VirtualFileSystem.ReadTextFile(args[1]));
        }
        else if (args[0] == "ls")
        {
            // One token lists the current directory, two tokens list the named directory under the
            // current path, and more are rejected.
            if (args.Length == 1)
            {
                responses.AddRange(VirtualFileSystem.ListCurrentDirectory());
                return responses;
            }
            if (args.Length != 2)
            {
                responses.Add("The cd command require 0 args");
                return responses;
            }
            VirtualFileSystem.Node listedDirectory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
            if (listedDirectory == null)
            {
                responses.Add("The directory doesn't exist");
                return responses;
            }
            responses.AddRange(VirtualFileSystem.ListEntries(listedDirectory));
        }
        else if (args[0] == "clear")
        {
            if (args.Length != 1)
            {
                responses.Add("The cd command require 0 args");
                return responses;
            }
            // The literal "clear" is returned as the only response instead of descriptive text.
            responses.Add("clear");
        }
        else if (args[0] == "shutdown")
        {
            // Extra tokens after shutdown are not checked; only the message is returned, and
            // nothing is shut down in this method.
            responses.Add("Shutting Down");
        }
        else if (args[0] == "sudo")
        {
            if (args.Length != 2)
            {
                responses.Add("The sudo command require 1 args");
                return responses;
            }
            // Only the second token is checked, so a password containing spaces splits into more
            // tokens and is already rejected by the count check above.
            if (!IsSudoPassword(args[1]))
            {
                responses.Add("Wrong password");
                return responses;
            }
            // Success changes no state here; only the message is added.
            responses.Add("You're sudo now!!!");
        }
        else
        {
            responses.Add("Command not found. Type help for a list of commands");
        }

        return responses;
    }

    /// <summary>
    /// Third variant of the dispatch, laid out like ExecuteStageOne with its own literals; it also
    /// clears and reuses the shared list instead of allocating one.
    /// </summary>
    public static List<string> ExecuteStageTwo(string input, GridManagement gm)
    {
        responses.Clear();
        string[] args = input.Split();

        if (args.Length == 0)
        {
            responses.Add("xEZFg8mYysVSk2sUOwT56fR2bqjz3Z3G/qX4vGtY1hY=");
            return responses;
        }

        if (args[0] == "wGbtTzmlhHwMO4S8ER3Fzv7juDCguxHmqX6FI58NWvo=")
        {
            responses.Add("vFRT1BaqsE7y8pu3WOC04eAqvYegpnYFVQemux9g3P8=");
            responses.Add("4IoAvcnwt1QzaT6uIFmNyMqkQ3VP01oW3k5/DwT1L5E=");
        }
        else if (args[0] == "FZzWzuD2F+9zaVM2aMfl+3nd8HsdZ68NMOnee3GoTz4=")
        {
            if (args.Length != 2)
            {
                responses.Add("1TfLayfz6AcL2jLnxKpJIzyQulCKkLjy2nWCRMq+mQI=");
                return responses;
            }
            // Same split as the other two methods: a matching token moves to the parent, anything
            // else is resolved under the current slash path.
            if (args[1] == "OqyYg4O/6NOMVALlgCOuF2mDlScEs3Ou7cmd9hicfso=")
            {
                VirtualFileSystem.MoveTo(null, true);
            }
            else
            {
                VirtualFileSystem.Node directory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
                if (directory == null)
                {
                    responses.Add("GhT8uy5heLr0He/JZMmMDDvHEe0SKDqHOOqWuSHyu/A=");
                    return responses;
                }
                VirtualFileSystem.MoveTo(directory, false);
            }
        }
        else if (args[0].StartsWith("Yf7zLf4h5UjfCuI49VLCjqFzfZA3a2VFf9mRsnCkPUw="))
        {
            // The full prefixed token is passed to RunExe unchanged; later tokens are ignored.
            VirtualFileSystem.RunExe(args[0]);
        }
        else if (args[0] == "QTCFxbcbJRurcnCAroD9h7L0oldACMr2mK6uJY8z1zs=")
        {
            if (args.Length != 2)
            {
                responses.Add("zJX2xMz91oVOYuXF+uWW/tsJAHwB5Qs5Zo8sCW3/i3g=");
                return responses;
            }
            if (!VirtualFileSystem.MakeDirectory(args[1]))
            {
                responses.Add("mjWzGYk4urQdHQneIwX8sxevSYYyWznnib1ePdHNGE4=");
            }
        }
        else if (args[0] == "1mwqxDJ9daNOS17j2y0WYJN58b22BUU//MuQzNp9408=")
        {
            if (args.Length < 3)
            {
                responses.Add("BbsItts3gZo6pTfn/FULXKf9qljcWpfRJ+rIZuyoydE=");
                return responses;
            }
            // Content is rebuilt from the third token onward with this method's own separator
            // literal.
            string content = string.Join("Zw/eICRfhVv3V4IQzV1CpsAzJdzTi3OqJDaO8G8arZI=", args.Skip(2));
            if (!VirtualFileSystem.CreateTextFile(args[1], content))
            {
                responses.Add("3GZ/7XfrN0d4TmCE2IYDyaghpbmC7f3cmzP87tCU7N0=");
                return responses;
            }
            // Reached only after CreateTextFile succeeded, so a failed create leaves the icons
            // untouched.
            gm.RebuildIcons();
        }
        else if (args[0] == "qfA0Z95VL9X83mOFK+7SnTPFSE109A/vaKNRQ+5JduM=")
        {
            if (args.Length != 2)
            {
                responses.Add("YYLa51Kc61Py0LykiXiwrGFfuwtMnmi14EX+OgPs5rM=");
                return responses;
            }
            responses.Add(VirtualFileSystem.ReadTextFile(args[1]));
        }
        else if (args[0] == "Z38jqBPqS5ba9FukN2pl8PKk4Y+Na5fCGiUHDZ6wTwU=")
        {
            if (args.Length == 1)
            {
                // A bare command lists the current directory and returns before the two-argument
                // path is considered.
                responses.AddRange(VirtualFileSystem.ListCurrentDirectory());
                return responses;
            }
            if (args.Length != 2)
            {
                responses.Add("pVa6LS1am+oLantpOj9/VaaQLZBp8PqS5EAh9Hqqk9U=");
                return responses;
            }
            VirtualFileSystem.Node listedDirectory = VirtualFileSystem.FindDirectory(VirtualFileSystem.GetSlashPath() + args[1]);
            if (listedDirectory == null)
            {
                responses.Add("6Qk9ClQImXcTJDFXQ8R+dt8OR18KVyX86GCO7uM++Ck=");
                return responses;
            }
            responses.AddRange(VirtualFileSystem.ListEntries(listedDirectory));
        }
        else if (args[0] == "LAey7QlRSIVyXVOg27vCqeE4SFIQaMC1WyhI7DincGE=")
        {
            if (args.Length != 1)
            {
                responses.Add("1qU8MoySTFVIpx0LnFq2KH54EkFiQcXER/2R4QhbTMs=");
                return responses;
            }
            responses.Add("7PLJNn+QHE/s8gppS7QYAHEgbsCULv+V4HjqjwBqTew=");
        }
        else if (args[0] == "W1EeqpB/qe5cw1VvNlx5k+SRb+jtize+8zNVBqWMToE=")
        {
            responses.Add("pR0N+ZVtcPF2f2PQ2Y9fhP9Xq2/7Zf7PGWC3XSmjSNA=");
        }
        else if (args[0] == "ddTJGU5//XchfXFuKGblY9TRB07h34VAHz3fNbUSx9M=")
        {
            if (args.Length != 2)
            {
                responses.Add("N5NbBMVGNX9ZM05985CnsntUiFib+e6VTon5EZ/HwQ4=");
                return responses;
            }
            // The password goes through the same IsSudoPassword check as in the other two methods;
            // a rejection returns before the success line is added.
            if (!IsSudoPassword(args[1]))
            {
                responses.Add("ckDIVVkSp5q2+bwUBEEERjxre3MNX4NFZ/nvRSphQnc=");
                return responses;
            }
            responses.Add("tZ43lAvgnY6bh/StkQhMjpYsumGKbzc9pMW2PEwk35E=");
        }
        else
        {
            responses.Add("p2M7UUD3NYOFH6qQsyI4Y8Fw/+GpbIMSvILtXyNhcFU=");
        }

        return responses;
    }
}
