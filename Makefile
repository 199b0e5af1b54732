SOURCES = $(shell find src -name '*.cs')
TESTS = $(wildcard tests/*.cs)
LIBS = -pkg:tao-opengl -pkg:tao-freeglut -r:System.Drawing

all: bin/tetris.exe

bin/tetris.exe: $(SOURCES)
	mkdir -p bin
	mcs -out:$@ $(LIBS) $(SOURCES)

bin/tests.dll: bin/tetris.exe $(TESTS)
	mcs -target:library -out:$@ $(LIBS) -pkg:nunit -r:bin/tetris.exe $(TESTS)

test: bin/tests.dll
	ln -sfn ../textures bin/textures
	xvfb-run -a nunit-console -nologo bin/tests.dll

run: bin/tetris.exe
	mono bin/tetris.exe

.PHONY: all test run
