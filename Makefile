DLL = src/samweb/bin/samm_web.dll
DB = src/samweb/App_Data/samm_01.db
REFS = -r:System.Web -r:System.Data -r:System.Configuration -r:Mono.Data.Sqlite
FUENTES = $(shell find src/capadatos src/samm_logica -name '*.cs')

all: $(DLL) $(DB)

$(DLL): $(FUENTES)
	mkdir -p $(dir $@)
	mcs -nologo -target:library -out:$@ $(REFS) $(FUENTES)

$(DB):
	mkdir -p $(dir $@)
	sqlite3 $@ < src/capadatos/samm.sql

tests/tests.dll: $(DLL) $(wildcard tests/*.cs)
	cp $(DLL) tests/
	mcs -nologo -target:library -pkg:nunit -out:$@ $(REFS) -r:$(DLL) $(wildcard tests/*.cs)

test: $(DLL) tests/tests.dll
	rm -f $(DB)
	$(MAKE) $(DB)
	sqlite3 $(DB) < tests/datos.sql
	nunit-console -nologo -noresult tests/tests.dll

.PHONY: all test
