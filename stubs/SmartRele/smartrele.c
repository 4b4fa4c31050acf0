/* Stand-in SmartRele on its DORBEDOR programmer: the device is not rebuilt here. It makes a
   pseudo-terminal, links it as COM<number> in the working directory (the serial line that
   SmartReleEasyProg opens there) and answers CommForm's protocol on it, a line each way:
   DORBEDOR, NFO, WRSIMPLE and the byte lines after it, RDSIMPLE, RESET, EXIT.
   The program written is kept in memory only: a stand-in never written holds none.
   Usage: smartrele COM<number> (ended by SIGTERM or SIGINT, which remove the link). */
#define _GNU_SOURCE
#include <ctype.h>
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static const char *LinkName;

static void Quit(int Signal)
{
  unlink(LinkName);
  _exit(0);
}

static void Answer(int Line, const char *Text)
{
  char Buffer[300];
  int Length = snprintf(Buffer, sizeof Buffer, "%s\n", Text);
  if (write(Line, Buffer, Length) != Length) perror("write");
}

int main(int argc, char **argv)
{
  if (argc != 2)
  {
    fprintf(stderr, "usage: smartrele COM<number>\n");
    return 2;
  }
  LinkName = argv[1];

  int Line = posix_openpt(O_RDWR | O_NOCTTY);
  if (Line < 0 || grantpt(Line) || unlockpt(Line))
  {
    perror("pty");
    return 1;
  }
  // the other end stays open here, so that the line outlives each connection of the program
  int Port = open(ptsname(Line), O_RDWR | O_NOCTTY);
  struct termios Settings;
  tcgetattr(Port, &Settings);
  cfmakeraw(&Settings);
  tcsetattr(Port, TCSANOW, &Settings);

  unlink(LinkName);
  if (symlink(ptsname(Line), LinkName))
  {
    perror(LinkName);
    return 1;
  }
  signal(SIGINT, Quit);
  signal(SIGTERM, Quit);
  signal(SIGHUP, Quit);

  unsigned char Program[256];
  int ProgramLength = 0;
  int Writing = 0;
  char Command[256];
  int CommandLength = 0;
  char Text[300];
  char Ch;

  while (read(Line, &Ch, 1) == 1)
  {
    if (Ch == '\r') continue;
    if (Ch != '\n')
    {
      if (CommandLength < (int)sizeof Command - 1) Command[CommandLength++] = Ch;
      continue;
    }
    Command[CommandLength] = 0;
    CommandLength = 0;

    if (Writing && strlen(Command) == 2 && isxdigit((unsigned char)Command[0]) &&
        isxdigit((unsigned char)Command[1]) && ProgramLength < (int)sizeof Program)
    {
      Program[ProgramLength++] = (unsigned char)strtol(Command, NULL, 16);
      continue;
    }
    Writing = 0;
    if (!strcmp(Command, "DORBEDOR"))
      Answer(Line, "SMARTRELE");
    else if (!strcmp(Command, "NFO"))
    {
      snprintf(Text, sizeof Text, "SMARTRELE stand-in %s", LinkName);
      Answer(Line, Text);
    }
    else if (!strcmp(Command, "WRSIMPLE"))
    {
      Writing = 1;
      ProgramLength = 0;
    }
    else if (!strcmp(Command, "RDSIMPLE"))
    {
      for (int i = 0; i < ProgramLength; i++)
      {
        snprintf(Text, sizeof Text, "%02X", Program[i]);
        Answer(Line, Text);
      }
    }
    else if (strcmp(Command, "RESET") && strcmp(Command, "EXIT"))
      Answer(Line, "ERROR");
  }
  unlink(LinkName);
  return 0;
}
